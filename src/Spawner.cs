/*
 * Spawner runs piece dealing for a block-placement grid: it adds its own Grid in Awake, deals one
 * randomly chosen, randomly rotated group per holder into ObjList, and tweens the pieces up into
 * view. After a deal, or when isMovePossible is called, hasValidGridForAnyOneObj tries every
 * rotation and cell for each pending piece and starts two end-of-game coroutines if none fits.
 * updateGrid records a piece's leaf cells in grid.grid once isValidGridPos accepts it. On a first
 * game, Start shows the welcome panel, and spawnNext runs a scripted tutorial instead of a random
 * deal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Analytics;



public partial class Spawner : MonoBehaviour
{
    #region Fields


    private uiController ui;


    /// <summary>
    /// Singleton reference assigned in Awake; if several Spawners exist, the last one to wake wins.
    /// </summary>
    public static Spawner Instance { get; private set; }


    public GameObject nextHolder;
    public GameObject[] groups;
    public Transform holder;
    public GameObject helpText;
    public GameObject hand;

    /// <summary>
    /// Spawn slots: spawnNext deals one piece per holder, and the tutorial uses indices 1 and 2, so
    /// at least three are needed.
    /// </summary>
    public Transform[] ObjHolders;
    /// <summary>
    /// Pieces dealt and still pending; spawnNext deals nothing while this list is non-empty.
    /// </summary>
    public List<Transform> ObjList;

    bool downPressed;
    bool i;


    Grid grid;


    #endregion

    #region Private Methods

    void Awake()
    {
        Instance = this;
        // The Grid is created here, so grid is set before any Start or placement code touches it.
        grid = gameObject.AddComponent<Grid>();

        ObjList = new List<Transform>();
    }




    /// <summary>
    /// Writes nothing unless the whole piece fits, and returns whether it wrote; children that have
    /// their own children are not registered, only leaf cells are.
    /// </summary>
    public bool updateGrid(Transform t)
    {
        if (isValidGridPos(t))
        {
            foreach (Transform child in t)
            {
                if (child.childCount == 0)
                {
                    Vector2 v = grid.roundVec2(child.position);
                    grid.grid[(int)v.x, (int)v.y] = child;
                }
            }
            return true;
        }
        return false;
    }



    /// <summary>
    /// Clearing isFirstGame before the delayed call means spawnNext deals normally rather than
    /// restarting the tutorial; later deals wait 1.5s during a deletion, otherwise 0.2s.
    /// </summary>
    public void spawnNextDelayCaller()
    {
        if (saveManager.isFirstGame)
        {
            saveManager.isFirstGame = false;
            saveManager.saveData();
            Invoke("spawnNext", 2f);
        }
        else
        {
            if (grid.isDeletionProcessOn) { Invoke("spawnNext", 1.5f); }
            else { Invoke("spawnNext", 0.2f); }
        }
    }


    /// <summary>
    /// Builds a fixed board piece for the tutorial, registers it in the grid, and disables its
    /// collider so it gets no mouse events.
    /// </summary>
    private void instantiateAndUpdate(int index, Vector2 v, int rotation)
    {
        GameObject grp = Instantiate(groups[index], transform.position, Quaternion.identity) as GameObject;



        grp.transform.position = ObjHolders[1].transform.position;
        grp.transform.Rotate(0f, 0f, rotation);

        grp.transform.position = v;

        // The result is ignored: a piece that overlaps is still shown but not recorded in the
        // grid.
        updateGrid(grp.transform);
        grp.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Both helpers act on ObjList[0]; they are only used by the tutorial's timed Invoke calls.
    /// </summary>
    void destroyObj1()
    {
        ObjList[0].GetComponent<Group>().OnMouseUp();
    }

    void destroyObj2()
    {
        ObjList[0].GetComponent<Group>().OnMouseUp();
    }



    /// <summary>
    /// Setting the flag first makes spawnNext take its tutorial branch.
    /// </summary>
    public void showTutorial()
    {
        saveManager.isFirstGame = true;
        spawnNext();
    }

    IEnumerator tutorial()
    {
        //grid build
        instantiateAndUpdate(3, new Vector2(11f, 1), 0);
        instantiateAndUpdate(0, new Vector2(11f, 3), 0);
        instantiateAndUpdate(1, new Vector2(11f, 10), 0);

        instantiateAndUpdate(1, new Vector2(1f, 4), 90);
        instantiateAndUpdate(3, new Vector2(11, 7), 0);
        instantiateAndUpdate(0, new Vector2(11f, 9), 0);

        instantiateAndUpdate(3, new Vector2(3f, 4), 90);
        instantiateAndUpdate(0, new Vector2(5f, 4), 90);
        instantiateAndUpdate(3, new Vector2(7f, 4), 90);
        yield return new WaitForSeconds(1f);


        helpText.GetComponent<Text>().text = "Drag Shapes to fill rows or columns";
        yield return new WaitForSeconds(2.5f);

        //spawn objs
        GameObject Obj1 = Instantiate(groups[3], transform.position, Quaternion.identity) as GameObject;
        Obj1.transform.Rotate(0f, 0f, 90f);
        Obj1.transform.position = ObjHolders[1].transform.position;


        // DOMoveY takes a world target built from localPosition, which matches only while the
        // piece has no parent.
        Obj1.transform.DOMoveY(Obj1.transform.localPosition.y + 4f, 0.8f);

        Obj1.GetComponent<BoxCollider2D>().enabled = false;
        ObjList.Add(Obj1.transform);



        GameObject Obj2 = Instantiate(groups[1], transform.position, Quaternion.identity) as GameObject;

        Obj2.transform.position = ObjHolders[2].transform.position;
        Obj2.transform.DOMoveY(Obj1.transform.localPosition.y + 4f, 0.8f);


        Obj2.GetComponent<BoxCollider2D>().enabled = false;
        ObjList.Add(Obj2.transform);

        // The hand starts at scale zero, hidden, three units above holder 1 and at z -2 so it
        // draws in front.
        GameObject h = Instantiate(hand, transform.position, Quaternion.identity) as GameObject;
        Vector3 HandPos = ObjHolders[1].transform.position;
        HandPos.y += 3f;
        HandPos.z = -2f;
        h.transform.localPosition = HandPos;
        h.transform.localScale = Vector3.zero;

        Vector3 Rotpos = ObjHolders[2].transform.position;
        Rotpos.y = HandPos.y + 1f;
        Rotpos.z = -2f;
        //transition to correct position.


        Sequence s1 = DOTween.Sequence();
        // s1 starts now; Obj1 arrives at 2.5+1 = 3.5s and Obj2 at 3.5+1+1 = 5.5s.
        s1.AppendInterval(2.5f);
        s1.Append(Obj1.transform.DOMove(new Vector2(10f, 4), 1f));
        s1.AppendInterval(1f);
        s1.Append(Obj2.transform.DOMove(new Vector2(11f, 4), 1f));
        yield return new WaitForSeconds(1.5f);
        helpText.GetComponent<Text>().text = string.Empty;

        // Counted after the 1.5s wait, these fire at 3.8s and 5.6s on s1's clock, just after each
        // piece lands.
        Invoke("destroyObj1", 2.3f);
        Invoke("destroyObj2", 4.1f);

        //hand
        Sequence s2 = DOTween.Sequence();
        s2.AppendInterval(1f);
        s2.Append(h.transform.DOScale(Vector3.one, 0f));
        s2.Append(h.transform.DOMove(new Vector2(10f, 3f), 1f));
        s2.AppendInterval(0.3f);
        s2.Append(h.transform.DOMove(Rotpos, 0f));
        s2.AppendInterval(0.7f);
        s2.Append(h.transform.DOMove(new Vector2(11f, 4f), 1f));
        // Jumping to x -1100 moves the hand off screen instead of destroying it.
        s2.Append(h.transform.DOMove(new Vector2(-1100f, 4f), 0f));


        yield return new WaitForSeconds(4f);


        helpText.GetComponent<Text>().text = "Game is over if you are out of space";
        yield return new WaitForSeconds(3f);

        helpText.GetComponent<Text>().text = "Tap block to Rotate";
        yield return new WaitForSeconds(2f);
        helpText.GetComponent<Text>().text = "Thats it! you are ready.";

        yield return new WaitForSeconds(1.5f);
        // Slides the help text's parent two screen widths left to take it out of view.
        helpText.transform.parent.DOLocalMoveX(-Screen.width * 2, 0.5f).SetEase(Ease.InQuad);
    }


    /// <summary>
    /// The tutorial branch saves and returns before the raise loop below, so that loop only runs
    /// after a normal deal.
    /// </summary>
    public void spawnNext()
    {
        if (saveManager.isFirstGame)
        {
            saveManager.saveData();
            StartCoroutine(tutorial());
            return;
        }
        else
        {
            if (ObjList.Count != 0) { return; }
            List<int> random = new List<int>();
            random.Clear();

            for (int i = 0; i < ObjHolders.Length; i++)
            {
                int rand = UnityEngine.Random.Range(0, groups.Length);

                if (random.Count > 0)
                {
                    // Redraws until the index is unused, so each holder gets a distinct group;
                    // this needs groups.Length to be at least ObjHolders.Length for the loop to
                    // end.
                    while (random.Contains(rand))
                    {
                        rand = UnityEngine.Random.Range(0, groups.Length);
                    }
                }
                random.Add(rand);

                GameObject grp = Instantiate(groups[rand], transform.position, Quaternion.identity) as GameObject;
                grp.transform.position = ObjHolders[i].transform.position;
                grp.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                int rotation = UnityEngine.Random.Range(0, 4);
                // Zero to three quarter turns, applied only to groups that allow rotation.
                if (grp.GetComponent<Group>().rotationValid) { grp.transform.Rotate(0f, 0f, rotation * 90); }
                ObjList.Add(grp.transform);
            }

            Invoke("hasValidGridForAnyOneObj", 0f);
        }

        // ObjList was empty before this deal, so index i matches holder i.
        for (int i = 0; i < ObjHolders.Length; i++)
        {
            float pos = ObjList[i].localPosition.y;
            ObjList[i].DOMoveY(pos + 4f, 0.8f);
        }
    }
    /// <summary>
    /// Waits 2s while rows are being deleted, otherwise 0.1s, before checking for a possible move.
    /// </summary>
    public void isMovePossible()
    {
        if (grid.isDeletionProcessOn)
        {
            Invoke("hasValidGridForAnyOneObj", 2f);
        }
        else
        {
            Invoke("hasValidGridForAnyOneObj", 0.1f);
        }
    }

    /// <summary>
    /// Rejects a piece if any two children round to the same cell, for example both to (3,4), or if
    /// any cell lies outside the border or is already filled.
    /// </summary>
    bool isValidGridPos(Transform trans)
    {

        List<Vector2> dupGridPos = new List<Vector2>();

        foreach (Transform child in trans)
        {
            Vector2 v = grid.roundVec2(child.position);

            if (dupGridPos.Contains(v))
            {
                return false;
            }
            dupGridPos.Add(v);


            // not inside Border?
            if (!grid.insideBorder(v))
                return false;

            if (grid.grid[(int)v.x, (int)v.y] != null)
                return false;



        }
        dupGridPos.Clear();

        return true;
    }


    /// <summary>
    /// Returns at the first fit it finds; rotation and position are restored from the saved values
    /// whether or not a fit was found.
    /// </summary>
    public void hasValidGridForAnyOneObj()
    {
        if (ObjList.Count <= 0) { return; }



        for (int j = 0; j < ObjList.Count; j++)
        {
            Transform trans = ObjList[j];

            Vector3 originalPos = trans.position;

            float rot = trans.rotation.eulerAngles.z;

            Debug.Log(rot);

            // Four 90-degree turns cover every orientation, trying each grid cell as the piece
            // position for each turn.
            for (int iter = 1; iter <= 4; iter++)
            {
                trans.Rotate(0f, 0f, 90f);
                for (int x = 0; x < grid.w; x++)
                {
                    for (int y = 0; y < grid.h; y++)
                    {
                        trans.position = new Vector2(x, y);
                        if (isValidGridPos(trans))
                        {
                            trans.rotation = Quaternion.Euler(0f, 0f, rot);
                            trans.position = originalPos;
                            return;
                        }
                    }

                }
            }

            trans.rotation = Quaternion.Euler(0f, 0f, rot);
            trans.position = originalPos;
        }

        // Reached only when no pending piece fits in any rotation or position.
        StartCoroutine(BlackOutRemainingBlocks());
        StartCoroutine(FillUpAllRowsAndCols());
    }


    void Start()
    {
        saveManager.getData();

        // Test mode forces the first-game path on every launch.
        if (saveManager.isTestMode)
        {
            saveManager.isFirstGame = true;
        }


        if (!saveManager.isFirstGame)
            spawnNext();
        else
        {
            uiController.instance.showWelcomePanel();
        }


        // The counter goes up on every launch, before the rating check: with gamesPlayed % 20 == 5
        // the prompt shows on games 5, 25, 45 and so on, unless it was already shown or the user
        // has rated.
        saveManager.gamesPlayed++;
        saveManager.saveData();

        if ((saveManager.gamesPlayed % 20 == 5) && !saveManager.rateUsShown && !saveManager.userRated)
        {
            uiController.instance.showRateUsScreen();
        }



    }

    /// <summary>
    /// Only sets the flag; it deals no pieces.
    /// </summary>
    public void start_game()
    {
        saveManager.gamestarted = true;
    }


    #endregion
}
