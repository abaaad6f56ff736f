/*
 * Holds the shared, static record of which player holds each car control and redeals it on a
 * timer. GameManager calls init once and update every frame. init deals at once; update deals
 * again when the current hold time runs out, picking the next hold time at random. Every deal goes
 * through updateGame, which shows it in the AssignSymbol UI, tells SoundManager when the next deal
 * is due, and passes it to CarUserControl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityStandardAssets.Vehicles.Car;

public static class ControlAssign {

    /// <summary>
    /// The index is the control and the value is a player id from 0 to nPlayers-1; init fixes the
    /// length at numControls.
    /// </summary>
    public  static int[] playerAssignments;
    private static AssignSymbol plUI;
    private static CarUserControl CUC;
    private static int minControlDuranceSec;
    private static int maxControlDuranceSec;
    private static float lastUpdate;
    private static float elapseTime;
    private static int nControls;
    private static int nPlayers;
    private static int nextDurance;

    public static void init(int numControls,int numPlayers, int minDurance, int maxDurance,GameObject playerUI, CarUserControl thisCUC)   { 
        Debug.Log("init called");
        nControls=numControls;
        minControlDuranceSec = minDurance;
        maxControlDuranceSec = maxDurance;
        nPlayers = numPlayers;
        plUI = playerUI.GetComponent<AssignSymbol>();
        if (plUI == null)
            Debug.Log("WARNING! could not retrive AssignSymbol");
        lastUpdate = Time.time;
        playerAssignments = new int[nControls];
        CUC = thisCUC;
        // The first deal happens right away, while the first reshuffle waits the full maxDurance,
        // set first so that the deal times the radio's interrupt by it.
        nextDurance = maxDurance;
        assignNew();

        Debug.Log("Init durance: " + nextDurance);
    }

    public static void setNumPlayer(int nPl)
    {
        nPlayers = nPl;
    }

    public static void update() {
        float elapsedTime = Time.time - lastUpdate;

        System.Random random = new System.Random();
         if (elapsedTime > nextDurance ) { 
             lastUpdate = Time.time;
         // This is chosen before assignNew so that updateGame passes the new hold time to
         // SoundManager. Next's upper bound is exclusive, so the +1 lets maxControlDuranceSec
         // itself be picked; for example, 45 and 75 give 45 to 75.
         nextDurance = random.Next(minControlDuranceSec, maxControlDuranceSec+1);
            assignNew();
        }
    }

    //method to update duranceSec during runtime.
    public static void setMaxDur(int maxDurance) {
        maxControlDuranceSec = maxDurance;
    }

    //method to update duranceSec during runtime.
    public static void setMinDur(int minDurance) {
        minControlDuranceSec = minDurance;
    }

    /// <summary>
    /// Deals controls like cards from a pool of player ids, drawn without replacement and refilled
    /// when empty, so players' counts differ by at most one. For example, five controls among four
    /// players give one player two. It needs nPlayers of at least 1, because r.Next(0) returns 0
    /// and indexing an empty list throws.
    /// </summary>
    public static void assignNew() {
        Debug.Log("assign new UI");
        List<int> currentPlayer = getPlayerList();

        System.Random r = new System.Random();

        for (int i = 0; i < nControls; i++)
        {
            if (currentPlayer.Count == 0) {
                currentPlayer = getPlayerList();
            }
            //get rand element from currentPlayerList beginning with index 0
            int rndIndex = r.Next(currentPlayer.Count);
            int rndPlayerId = currentPlayer[rndIndex];
            
            playerAssignments[i] = rndPlayerId;
            currentPlayer.RemoveAt(rndIndex);
            Debug.Log(playerAssignments[i]);
        }

        // Runs only after every entry is written, so the UI, radio and car all receive a complete
        // deal.
        updateGame();
    }

    //gets List {0,1,2,3} with indexPosition of playerId
    private static List<int> getPlayerList() {
        // The pool is rebuilt on each refill with the current nPlayers, so a count set by
        // setNumPlayer takes effect from the next refill.
        List<int> playerIDList = new List<int>(nPlayers);

        for (int i = 0; i < nPlayers; i++) {
            playerIDList.Add(i);
        }
       return playerIDList;
    }

    public static void updateGame() {
        Debug.Log("updateGame");
        plUI.setControls(playerAssignments);
        Debug.Log("afterSetControls");
        // SoundManager.instance must already exist. Unity runs every Awake before any Start, so
        // init called from GameManager.Start finds it.
        SoundManager.instance.setNextInterrupt(nextDurance);
        CUC.SetControllsFromAssignments(playerAssignments);

    }

}
