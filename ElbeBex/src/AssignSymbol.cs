/*
 * Shows which player holds which car control. Each of the four players has two UI slots.
 * setControls fills them in control order: a control's sprite goes in the player's first slot, or
 * in the second once the first is taken, and each placement plays a random switch animation. Slots
 * not filled in a call have their Image hidden, so only the latest assignment stays visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AssignSymbol : MonoBehaviour {

    /// <summary>
    /// There are two slots for each of four players. Indices 0 to 3 are the first slots of players
    /// 1 to 4, and 4 to 7 are their second slots, matching the hide switch below.
    /// </summary>
    private const int numSlots = 8;



    public GameObject p1Control1;
    public GameObject p1Control2;


    public GameObject p2Control1;
    public GameObject p2Control2;

    public GameObject p3Control1;
    public GameObject p3Control2;

    public GameObject p4Control1;
    public GameObject p4Control2;

    public Sprite steer;
    public Sprite accel;
    public Sprite gear;
    public Sprite navi;

    public Sprite horn;
    public Sprite wiper;
    public Sprite air;
    public Sprite slight;
    public Sprite door;

    public int nPlayers;


    /// <summary>
    /// Shows the symbol of each control at the slot of the player it is assigned to.
    /// </summary>
    /// <param name="playerControls">player id for each control</param>
    public void setControls(int[] playerControls) { 
        // Records which of the eight slots this call fills. It is rebuilt on every call, so
        // earlier assignments do not count.
        bool[] controlIsSet = new bool[numSlots] ;
        for (int i = 0; i < nPlayers; i++) 
            controlIsSet[i] = false;


        System.Random rnd = new System.Random();

        // Example: {1,0,1,3,0} puts steer in player 2's first slot, accel in player 1's first,
        // gear in player 2's second, navi in player 4's first and horn in player 1's second. Slots
        // 2, 6 and 7 stay unset and are hidden afterwards.
        for (int i=0; i<playerControls.Length; i++) { 
            Image image;
            Animator anim;

            //Player 1 
            if (playerControls[i] == 0) {
                // Any control after the second for the same player also goes to the second slot
                // and replaces the sprite shown there.
                if (controlIsSet[0] == false)
                {
                    controlIsSet[0] = true;
                    image = p1Control1.GetComponent<Image>();
                    anim = p1Control1.GetComponent<Animator>();
                }
                else {
                    controlIsSet[4] = true;
                    image = p1Control2.GetComponent<Image>();
                    anim = p1Control2.GetComponent<Animator>();
                }
            }
            //Player 2
            else if (playerControls[i] == 1) {
                if (controlIsSet[1] == false)
                {
                    controlIsSet[1] = true;
                    image = p2Control1.GetComponent<Image>();
                    anim = p2Control1.GetComponent<Animator>();
                }
                else {
                    controlIsSet[5] = true;
                    image = p2Control2.GetComponent<Image>();
                    anim = p2Control2.GetComponent<Animator>();
                }
            }
            //Player 3
            else if (playerControls[i] == 2) {
                if (controlIsSet[2] == false)
                {
                    controlIsSet[2] = true;
                    image = p3Control1.GetComponent<Image>();
                    anim = p3Control1.GetComponent<Animator>();
                }
                else {
                    controlIsSet[6] = true;
                    image = p3Control2.GetComponent<Image>();
                    anim = p3Control2.GetComponent<Animator>();
                }
            }
            //Player 4
            else { 
                if (controlIsSet[3] == false)
                {
                    controlIsSet[3] = true;
                    image = p4Control1.GetComponent<Image>();
                    anim = p4Control1.GetComponent<Animator>();
                }
                else {
                    controlIsSet[7] = true;
                    image = p4Control2.GetComponent<Image>();
                    anim = p4Control2.GetComponent<Animator>();
                }
            }

            // Next(0, 3) returns 0, 1 or 2, so each of the three switch triggers has equal odds.
            int switchAnimation = rnd.Next(0, 3);
            if (switchAnimation == 0) {
                anim.SetTrigger("switch1");
            } else if (switchAnimation == 1) {
                anim.SetTrigger("switch2");
            } else {
                anim.SetTrigger("switch3");
            }

            image.enabled = true;
            // The sprite depends on the control's index, not the player, so control 0 always shows
            // as steer.
            image.sprite = getSpriteById(i);
        } 
        for (int i=0; i<controlIsSet.Length;i++) {
            if (!controlIsSet[i]) { 
                switch (i) {
                    case 0: p1Control1.GetComponent<Image>().enabled = false; break;
                    case 1: p2Control1.GetComponent<Image>().enabled = false; break;
                    case 2: p3Control1.GetComponent<Image>().enabled = false; break;
                    case 3: p4Control1.GetComponent<Image>().enabled = false; break;
                    case 4: p1Control2.GetComponent<Image>().enabled = false; break;
                    case 5: p2Control2.GetComponent<Image>().enabled = false; break;
                    case 6: p3Control2.GetComponent<Image>().enabled = false; break;
                    default: p4Control2.GetComponent<Image>().enabled = false; break;
                }
            
            }
        }
    }

    /// <summary>
    /// Returns sprites in control order; any id above 7 shows door.
    /// </summary>
    private Sprite getSpriteById(int id) {
        switch (id) {
            case 0: return steer;
            case 1: return accel;
            case 2: return gear;
            case 3: return navi;
            case 4: return horn;
            case 5: return wiper;
            case 6: return air;
            case 7: return slight;
            default: return door;
        }   
    }
}
