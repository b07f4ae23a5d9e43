/*
 * Moves a sled sprite back and forth across the screen while a life bar, the fill of a UI Image,
 * drains, and stages the intro and win animations around it. Init runs a chain of GEffects tweens,
 * each started from a callback of the one before, that leaves the clock and bag on the playground
 * root and sets procesStart. LateInit sets the per-round speed and the two lane states. Process,
 * when called, moves the object, drains life, calls game over at zero and calls VectorChosse to
 * turn when the sled passes a screen edge. A trigger contact starts the win path; Release resets
 * for another round.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SharkScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; SetClockOnSanta reads Sled through it, so with several instances the last one
    /// awakened is used.
    /// </summary>
    public static SharkScript Instance;

    /// <summary>
    /// Horizontal distance per Process call before the StepXForce factor; its sign is the direction
    /// and is rewritten from StepScale on every turn.
    /// </summary>
    public float StepX;
    public float StepXForce;
    public float StepY;
    /// <summary>
    /// Lane states: x is the uniform scale, y the world height placed on a turn, z the sprite
    /// sortingOrder cast to int; VectorChosse reads index 0 or 1.
    /// </summary>
    public List<Vector3> SharkStates = new List<Vector3>();
    /// <summary>
    /// Either +1 or -1; it mirrors scale.x and gives StepX its sign.
    /// </summary>
    private int StepScale = 1;

    /// <summary>
    /// Life as a percent from 0 to 100, refreshed from the image fill.
    /// </summary>
    public float hungerLife;

    public GameObject Sled;
    public GameObject LifeGuI;
    public GameObject SharckScale;
    public GameObject Clock;
    public GameObject SantaBag;
    public GameObject SantaHand;
    public GameObject SantaMouse;
    public GameObject Buttons;

    public bool SantaBagbool;
    public bool SantaWin;

    public Animator ScoreAdd;
    public Animator Santa;
    public UnityEngine.UI.Text Adder;
    public UnityEngine.UI.Text WinnerText;
    /// <summary>
    /// Blocks repeated turns while the sled is still past an edge; Process sets it again only when
    /// x is between -1 and 1, so there is one turn per pass through the centre.
    /// </summary>
    bool canTurn;
    public bool IsMovingLeft = false;
    /// <summary>
    /// Half the Sled sprite width in world units, measured in LateInit; it stays zero until then,
    /// which shifts the edge tests.
    /// </summary>
    float HalfShark;
    private UnityEngine.UI.Image LifeImage;
    /// <summary>
    /// Height the presents rise in total, split into one step per letter by PullPresents.
    /// </summary>
    private float PresentFull = 1.25f;
    public GameObject Presents;
    public Vector3 BagStartPoslocalInit = new Vector3(-2, 0, -0.36F);
    public Vector3 BagStartPos = new Vector3(-5.28F, -2.94F, -0.36F);
    /// <summary>
    /// Buffer for the four world corners; it is allocated in Init, so SetClockOnGui needs Init to
    /// have run first.
    /// </summary>
    private Vector3[] Corners;
    /// <summary>
    /// Process does nothing until the intro chain sets this; Release clears it.
    /// </summary>
    public bool procesStart = false;
    private void Awake()
    {
        Instance = this;
    }

    public void Release()
    {
        SharkStates.Clear();
        SetStartPos();
        SetClockOnSanta();
        procesStart = false;
        SantaBag.transform.localScale = Vector3.one;
        // Keeps the mouse sprite drawn one order above the sled.
        SantaMouse.GetComponent<SpriteRenderer>().sortingOrder = Sled.GetComponent<SpriteRenderer>().sortingOrder + 1;
    }

    public void SetStartPos()
    {
        Sled.transform.localPosition = Vector3.zero;
        this.gameObject.transform.position = new Vector3(-13.3F, 2.82F, -0.58F);
        Sled.transform.localScale = Vector3.one;
        this.gameObject.transform.localScale = Vector3.one;
    }

    public void Init()
    {
        Santa.SetBool("Front", true);
        Clock.transform.parent = Sled.transform;
        Clock.SetActive(true);
        print("Init");
        SharkStates.Clear();
        // Both lanes are identical here, so any turn gives the same pose until LateInit sets
        // distinct lanes.
        SharkStates.Add(new Vector3(0.5F, 2.82F, 11)); // x z, y init, z layer state 0
        SharkStates.Add(new Vector3(.5f, 2.82F, 11)); // x z, y init, z layer state 1
        SetSantaBagInSled();
        SetClockOnSanta();
        SantaBagbool = false;
        Corners = new Vector3[4];
        Buttons.SetActive(false);
        SantaBag.transform.parent = this.gameObject.transform;
        Sled.GetComponent<SpriteRenderer>().sortingLayerName = "ForeGround";
        SantaBag.transform.localPosition = BagStartPoslocalInit;
        StepX = -0.02F;
        StepY = 0;
        Presents.transform.localPosition = new Vector3(.09F, -.05F, -.01F);
        LifeImage = LifeGuI.GetComponent<UnityEngine.UI.Image>();
        // Read before SetLife, so hungerLife holds the earlier fill, not 75.
        hungerLife = GetLifeAmount();
        SetLife(75);
        GEffects.MoveTo(this.gameObject, 3f, -1f, -1f, 0f, null, () =>
        {
            Clock.GetComponent<Animator>().enabled = true;
            AudioController.PlaySound(PlaygroundController.Instance.SantaHoHoHo);
            Santa.SetTrigger("HoHoHo");
            GEffects.Rotate(this.gameObject, 0.5f, 16f, 2f, null, () =>
            {
                // The clock and bag move onto the playground root so they stay put when the sled
                // flies off.
                Clock.transform.parent = PlaygroundController.Instance.self.transform;
                Clock.GetComponent<Animator>().SetTrigger("Center");

                SantaBag.transform.parent = PlaygroundController.Instance.self.transform;
                GEffects.MoveTo(SantaBag, 2f, BagStartPos.x, BagStartPos.y, 0f, () =>
                {
                    SantaBag.GetComponent<SpriteRenderer>().sortingOrder = 10;
                    GEffects.RotateTo(SantaBag, 1.8f, 0f, 0f, null, null);
                }, () => { SetClockOnGui(); });

                GEffects.RotateTo(this.gameObject, 1.5f, 0f, 0.5f, () =>
                {
                    GEffects.Move(this.gameObject, 2f, GetScreen.right + 4f, GetScreen.top - 2f, 0f, null, () =>
                    {
                        print("GEFFECTS");
                        SantaBag.GetComponent<Animator>().SetTrigger("Placed");
                        // Flips scale.x to face the other way; procesStart is set only here, at
                        // the end of the chain, so Process cannot move the sled during the intro.
                        this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x * -1, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
                        procesStart = true;
                    });
                }, null);
            });
        });
    }

    public void SetClockOnGui()
    {
        Clock.transform.parent = PlaygroundController.Instance.self.transform;
        // Unity fills corners in the order bottom-left, top-left, top-right, bottom-right, so
        // Corners[1] is the top-left; adding half the clock width puts its left edge on that
        // corner.
        SharckScale.GetComponent<UnityEngine.RectTransform>().GetWorldCorners(Corners);
        print(Corners.Length + " -------- size");
        GEffects.MoveTo(Clock, 1.5f, Corners[1].x + Clock.GetComponent<SpriteRenderer>().bounds.size.x * 0.5F, Corners[1].y, 0f, null, null);
    }

    public void SetClockOnSanta()
    {
        // The clock is hidden while it is reparented and repositioned, then shown again.
        Clock.SetActive(false);
        Clock.transform.parent = Instance.Sled.transform;
        Clock.GetComponent<SpriteRenderer>().sortingOrder = Sled.GetComponent<SpriteRenderer>().sortingOrder + 1;
        Clock.transform.localPosition = new Vector3(-1.88F, .88f, -.143F);
        print("Clock ON-SANTA");
        Clock.SetActive(true);
    }

    public void PullPresents()
    {
        // One step per letter: with 5 letters each pull moves 1.25 / 5 = 0.25.
        var yPos = PresentFull / WordController.Instance.LettersOnTopOfScreen.Count;

        // Pulling stops once the presents pass 1.21 or the bag flag is set.
        if (Presents.transform.localPosition.y <= 1.21f && SantaBagbool == false)
        {
            GEffects.Move(Presents, 0.1F, 0f, yPos, 0f, null, null);
        }
    }

    public void SetSantaBagInCorner()
    {
        // The bag fades out, is moved to the corner while invisible, and then fades back in.
        GEffects.FadeOut(SantaBag, 0.2F, 0F, () => { GEffects.FadeOut(Presents, 0.1F, 0F, null, null); }, () =>
        {
            Presents.transform.localPosition = new Vector3(.09F, -.05F, -.01F);
            SantaBag.transform.parent = PlaygroundController.Instance.self.transform;
            // Same x and y as BagStartPos, but with z -0.1.
            SantaBag.transform.position = new Vector3(-5.28F, -2.94F, -.1F);
            var c = SantaBag.GetComponent<SpriteRenderer>();
            c.sortingLayerName = "ForeGround";
            c.sortingOrder = 10;
            GEffects.FadeIn(SantaBag, 0.2F, 0F, () => { GEffects.FadeIn(Presents, .1F, 0F, null, null); }, () =>
            {
                SantaBag.transform.localScale = Vector3.one;
            });
        });
    }

    public void SetSantaBagInSled()
    {
        GEffects.FadeOut(SantaBag, 0.2F, 0F, () => { GEffects.FadeOut(Presents, 0.1F, 0F, null, null); }, () =>
        {
            // The bag rides on the sled, and the sled is drawn one order above it.
            SantaBag.transform.parent = Sled.transform;
            SantaBag.transform.localPosition = new Vector3(-2.44f, 0, -2.94F);
            var c = SantaBag.GetComponent<SpriteRenderer>();
            c.sortingLayerName = "ForeGround";
            Sled.GetComponent<SpriteRenderer>().sortingOrder = c.sortingOrder + 1;
            GEffects.FadeIn(SantaBag, 0.2F, 0F, () => { GEffects.FadeIn(Presents, 0.1F, 0F, null, null); }, null);
        });
    }

    public void LateInit()
    {
        SantaWin = false;
        SantaBagbool = false;
        SharkStates.Clear();
        StepX = -.06F;
        StepXForce = 1f;
        StepY = 0f;
        // State 0 is the upper lane, y 2, order 0; state 1 is the lower lane, y -4.2, order 11,
        // drawn above.
        SharkStates.Add(new Vector3(0.5F, 2f, 0F)); // x z, y init, z layer state 0
        SharkStates.Add(new Vector3(1f, -4.2F, 11)); // x z, y init, z layer state 1
        canTurn = true;
        // Bounds are in world units, so this includes the current scale.
        HalfShark = Sled.GetComponent<SpriteRenderer>().bounds.size.x * .5F;
        LifeImage = LifeGuI.GetComponent<UnityEngine.UI.Image>();
        hungerLife = GetLifeAmount();
    }

    public float GetLifeAmount()
    {
        return LifeImage.fillAmount * 100;
    }

    public void AddLifeAmount(float add_amount)
    {
        // Clamped at full: fill 0.9 plus 20 gives 1.1, so it is set to 1.
        if (LifeImage.fillAmount + add_amount / 100 > 1)
            LifeImage.fillAmount = 1;
        else
            LifeImage.fillAmount += add_amount / 100;

    }

    public void ReduseLifeAmmount(float reduce_amount)
    {
        // With fill 0.5 and 2, 0.5 > 0.02 gives 0.48.
        if (LifeImage.fillAmount > reduce_amount / 100)
            LifeImage.fillAmount -= reduce_amount / 100;

        // Once the fill drops below one step it snaps to 0; for example 0.03 minus 0.02 leaves
        // 0.01, which becomes 0, so the exact zero test in Process can fire.
        if (LifeImage.fillAmount < reduce_amount / 100)
            LifeImage.fillAmount = 0f;
    }

    public void SetLife(float life)
    {
        // No clamping; 150 gives a fill of 1.5.
        LifeImage.fillAmount = life / 100;
    }

    public void Winner()
    {
        GEffects.FadeOut(Clock, 0.2F, 0F, null, null);
        SetSantaBagInSled();
        Sled.GetComponent<SpriteRenderer>().sortingLayerName = "ForeGround";
        // Sets the pose from lane 0 with the current facing.
        this.gameObject.transform.localScale = new Vector3(SharkStates[0].x * StepScale, SharkStates[0].x, 1f);
        Sled.GetComponent<SpriteRenderer>().sortingOrder = SantaBag.GetComponent<SpriteRenderer>().sortingOrder + 1;
        SantaMouse.GetComponent<SpriteRenderer>().sortingOrder = SantaBag.GetComponent<SpriteRenderer>().sortingOrder + 2;
        // A zero-duration move places the sled below the left edge before it crosses to the right.
        GEffects.MoveTo(this.gameObject, 0f, GetScreen.left - 3f, -7f, 0f, null, () =>
        {
            GEffects.MoveTo(this.gameObject, 2.0f, GetScreen.right + 3f, -1f, 0f, null, () =>
            {
                this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x * -1, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
                AudioController.PlaySound(PlaygroundController.Instance.SantaHoHoHo);
                Santa.SetTrigger("HoHoHo");
                GEffects.MoveTo(this.gameObject, 2f, 3f, 0f, 0f, null, () =>
                {
                    PlaygroundController.Instance.WinStars.SetInteger("Stars", 3);
                    // The buttons appear three seconds after the stars are set.
                    StartCoroutine(ShowButtons());
                });
            });
        });
    }

    IEnumerator ShowButtons()
    {
        yield return new WaitForSeconds(3f);
        print("STARS ACTIVATED");
        Buttons.SetActive(true);
    }

    /// <summary>
    /// Any trigger contact counts as a win, since the collider is not checked.
    /// </summary>
    void OnTriggerEnter2D()
    {
        SantaWin = true;
        print("TRIGGER ENTER -----<<<<<<<");
        PlaygroundController.Instance.Winner();
        WinnerText.text = PlaygroundController.Instance.Level.ToString();
        // Forces scale.x positive whatever the current facing.
        this.gameObject.transform.localScale = new Vector3(Mathf.Abs(this.gameObject.transform.localScale.x), this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
        SantaBag.GetComponent<BoxCollider2D>().isTrigger = false;
    }

    void VectorChosse(bool value)
    {

        if (canTurn)
        {
            StepScale = value ? 1 : -1;
            IsMovingLeft = value;
            GEffects.CancelTransition(this.gameObject);
            // Keeps the speed and takes its sign from StepScale; true gives positive StepX.
            StepX = Mathf.Abs(StepX) * StepScale;
            if (SantaBagbool == false)
            {
                // The upper bound is exclusive, so the state is 0 or 1.
                int state = UnityEngine.Random.Range(0, 2);
                if (state == 0)
                {
                    Sled.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                    // Santa's Front bool changes one second later: false for lane 0, true for lane
                    // 1.
                    StartCoroutine(SantaWawe(false));
                }
                else
                {
                    Sled.GetComponent<SpriteRenderer>().sortingLayerName = "ForeGround";
                    StartCoroutine(SantaWawe(true));
                }
                this.gameObject.transform.localScale = new Vector3(SharkStates[state].x * StepScale, SharkStates[state].x, 1f);
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, SharkStates[state].y, this.gameObject.transform.position.z);
                Sled.GetComponent<SpriteRenderer>().sortingOrder = (int)SharkStates[state].z;

            }
            else
            {
                // With the bag flag set, the sled takes lane 1's scale and the bag's height and
                // order.
                Sled.GetComponent<SpriteRenderer>().sortingLayerName = "ForeGround";
                this.gameObject.transform.localScale = new Vector3(SharkStates[1].x * StepScale, SharkStates[1].x, 1f);
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, SantaBag.transform.position.y, this.gameObject.transform.position.z);
                Sled.GetComponent<SpriteRenderer>().sortingOrder = SantaBag.GetComponent<SpriteRenderer>().sortingOrder;
            }
            SantaHand.GetComponent<SpriteRenderer>().sortingLayerName = Sled.GetComponent<SpriteRenderer>().sortingLayerName;
            // The hand goes one order below the sled and the mouse one above, both on the sled's
            // layer.
            SantaHand.GetComponent<SpriteRenderer>().sortingOrder = Sled.GetComponent<SpriteRenderer>().sortingOrder - 1;
            SantaMouse.GetComponent<SpriteRenderer>().sortingLayerName = Sled.GetComponent<SpriteRenderer>().sortingLayerName;
            SantaMouse.GetComponent<SpriteRenderer>().sortingOrder = Sled.GetComponent<SpriteRenderer>().sortingOrder + 1;
            canTurn = false;

        }

    }

    IEnumerator SantaWawe(bool param)
    {
        yield return new WaitForSeconds(1f);
        Santa.SetBool("Front", param);
    }

    public void Process()
    {

        if (SantaWin == false && procesStart)
        {
            hungerLife = GetLifeAmount();
            // Exact equality works because ReduseLifeAmmount snaps small remainders to 0.
            if (hungerLife == 0)
            {
                //GAME OVER
                PlaygroundController.Instance.GameOverFunk();
            }
            else
            {
                if (this.gameObject.transform.position.x > -1f & this.gameObject.transform.position.x < 1f)
                {
                    canTurn = true;
                }

                // The right exit waits for a full sprite width past the edge, the left exit only
                // half.
                if (this.gameObject.transform.position.x - HalfShark * 2f > GetScreen.right)
                {
                    if (SantaBagbool == true)
                    {
                        print("OUT OF SCREEN - LEFT ------ SANTABAGBOOL");
                        SantaBag.GetComponent<BoxCollider2D>().isTrigger = true;
                    }
                    VectorChosse(false);
                }

                if (this.gameObject.transform.position.x + HalfShark < GetScreen.left)
                {
                    if (SantaBagbool == true)
                    {
                        print("OUT OF SCREEN - LEFT ------ SANTABAGBOOL");
                        SantaBag.GetComponent<BoxCollider2D>().isTrigger = true;
                    }
                    VectorChosse(true);
                }
                // Drains 2 percent per second of calls: if Process runs every frame, a full bar
                // empties in 50 seconds.
                if (SantaWin == false) ReduseLifeAmmount(Time.deltaTime * 2.0f);
                // Moves by StepX times StepXForce; at -0.06 and force 1 that is 0.06 units per
                // call.
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x + (StepX * StepXForce), this.gameObject.transform.position.y + StepY, this.gameObject.transform.position.z);

            }
        }
    }
}
