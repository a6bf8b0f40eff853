/*
 * Shows the result of a shot on a zoomed target view. playAnimation first moves the target sprite
 * so the hit point lines up, then plays either the score label or the miss label with their alpha
 * and position tweens. Bullet holes are made as children of the target sprite, tracked in holes,
 * and destroyed together by resetHole. setTagrghtePoint and addHole use the same 1024/size scale
 * and 256 offset, so a hole placed with the same inputs matches the sprite's shift.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitPointUi : MonoBehaviour {
    public GameObject lbl_scoreObj;
    public GameObject lbl_miss;
    public UI2DSprite spr_targetObj;
    public GameObject holeObj;
    public UI2DSprite effectSprite;

    public List<GameObject> holes = new List<GameObject>();

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }



    public void playAnimation(string text, float score, Vector3 position, float size) {
        setTagrghtePoint(position, size);

        startScoreAniamtion(text, score);
    }

    public void setTagrghtePoint(Vector3 spritePos, float size) {
        // spritePos is scaled by 1024/size, halved, and then subtracted from 256. For example,
        // spritePos (1,2,0) with size 10 gives oldPos (51.2,102.4,0) and a sprite position of
        // (204.8,153.6,0).
        Vector3 oldPos = spritePos * (1024 / size) / 2;
        Vector3 newPos = new Vector3(256 - oldPos.x, 256 - oldPos.y, 0);
        spr_targetObj.transform.localPosition = newPos;
    }

    public void startScoreAniamtion(string text, float score) {
        gameObject.SetActive(true);

        // A score of zero or less takes the miss branch.
        if (score > 0) {
            lbl_miss.SetActive(false);

            TweenAlpha alpha = lbl_scoreObj.GetComponentInChildren<TweenAlpha>();
            TweenPosition pos = lbl_scoreObj.GetComponentInChildren<TweenPosition>();


            UILabel lbl = lbl_scoreObj.GetComponentInChildren<UILabel>();
            string scoreString = string.Empty + score;

            // When decimalpoints is 1 or more, the score gets that many fixed digits, so 9.5 with
            // 2 becomes "9.50"; otherwise the float's default text is kept.
            if (LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints >= 1) {
                scoreString = score.ToString("F" + LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata.decimalpoints);
            }


            lbl.text = text + "\n" + scoreString;

            lbl_scoreObj.SetActive(true);

            alpha.ResetToBeginning();
            alpha.PlayForward();

            pos.ResetToBeginning();
            pos.PlayForward();
        }
        else {
            lbl_scoreObj.SetActive(false);

            TweenAlpha alpha = lbl_miss.GetComponentInChildren<TweenAlpha>();
            TweenPosition pos = lbl_miss.GetComponentInChildren<TweenPosition>();

            UILabel lbl = lbl_miss.GetComponentInChildren<UILabel>();
            lbl.text = text;

            lbl_miss.SetActive(true);
            alpha.ResetToBeginning();
            alpha.PlayForward();
            pos.ResetToBeginning();
            pos.PlayForward();

            // Only the miss label is hidden by a timer; the score label stays active until a later
            // miss call turns it off.
            Invoke("endAnimation", 1.5f);

        }
    }

    public void endAnimation() {
        lbl_miss.SetActive(false);
    }

    public void resetHole() {
        foreach (GameObject hole in holes)
            Destroy(hole);

        holes = new List<GameObject>();
    }

    public void addHole(Vector3 spritePos, float size, bool aniamtion = true) {
        GameObject holeObj = Instantiate(this.holeObj);
        holeObj.SetActive(true);

        holeObj.transform.parent = spr_targetObj.transform;
        holeObj.transform.localScale = new Vector3(1f, 1f, 1f);
        holeObj.transform.localPosition = Vector3.zero;

        Vector3 oldPos = spritePos * (1024 / size) / 2;
        // For the same spritePos and size, this is the exact negation of the sprite position set
        // in setTagrghtePoint, giving (-204.8,-153.6,0) for the example there.
        Vector3 newPos = new Vector3((256 - oldPos.x) * -1, (256 - oldPos.y) * -1, 0);
        holeObj.transform.localPosition = newPos;

        // When aniamtion is false, the hole's first child is switched off, so the hole template
        // needs at least one child.
        if (!aniamtion)
            holeObj.transform.GetChild(0).gameObject.SetActive(false);

        holes.Add(holeObj);
    }
}
