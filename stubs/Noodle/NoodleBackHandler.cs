// Stand-in for the maker's shared back-button service: a real stack of actions; a back press
// (Escape) calls the top one while backEnabled. Made on first use and kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoodleBackHandler : MonoBehaviour
{
    static NoodleBackHandler instance;

    public bool backEnabled = true;
    private readonly Stack<Action> backStack = new Stack<Action>();

    public static NoodleBackHandler backHandlerInstance
    {
        get
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("NoodleBackHandler");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<NoodleBackHandler>();
            }
            return instance;
        }
    }

    public void PushToBackStack(Action action) { backStack.Push(action); }

    public void PopStack()
    {
        if (backStack.Count > 0) backStack.Pop();
    }

    void Update()
    {
        if (backEnabled && Input.GetKeyDown(KeyCode.Escape) && backStack.Count > 0) backStack.Peek()();
    }
}
