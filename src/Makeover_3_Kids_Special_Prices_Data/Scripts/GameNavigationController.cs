/*
 * Keeps the open panels as a stack of instances parented under its own object. Awake sets Instance
 * and Start opens the selection screen. PushPanel loads the state's prefab, instantiates it and
 * parents it, and PopMenu destroys the newest panel. Because the panels are children, a
 * BroadcastMessage from this object reaches every open panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameNavigationController : MonoBehaviour
{
    // The panel prefab of each state stands in Resources under "Panels/" + state.
    public enum GameState
    {
        SelectionScreen,
        SpaScene,
        MakeOverScreen,
        FinalScene,
        Store,
        WatchVideoPopup,
        TryLaterVideoPopup,
        StoreCongratzPopup,
        PrivacyPolicy,
        RatePanel
    }

    public static GameNavigationController Instance;

    private Stack<GameObject> panelsStack = new Stack<GameObject>();

    /**************************************************/
    // UNITY CALLBACKS
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PushPanel(GameState.SelectionScreen);
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void PushPanel(GameState state)
    {
        GameObject panel = Instantiate(Resources.Load<GameObject>("Panels/" + state));
        panel.transform.parent = transform;
        panelsStack.Push(panel);
    }

    public void PopMenu()
    {
        // Popping an empty stack throws InvalidOperationException.
        Destroy(panelsStack.Pop());
    }
}
