public class ScoreCounter {
    public int score;

    public void reset() {
        score = 0;
    }

    public void addPoints(int points) {
        score += points;
    }
}
