/// <summary>
/// Counts for the current run; poll is called once every unpaused step.
/// </summary>
public class RunStats {
    public int coinsCollected;
    public int stepsPlayed;

    public void reset() {
        coinsCollected = 0;
        stepsPlayed = 0;
    }

    public void poll() {
        stepsPlayed++;
    }
}
