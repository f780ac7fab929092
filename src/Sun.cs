/*
 * Polls the "ending" player preference each frame and shows the lens flare only while that value
 * is positive. On the first such frame it starts a sequence that waits 20 seconds, fades out over
 * 5 seconds, then loads the TITLE scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Sun : MonoBehaviour
{
    public LensFlare flare;
    public bool ending;
    public FadeInOut fade;

    // Update is called once per frame
    public virtual void Update()
    {
        if (PlayerPrefs.GetInt("ending") > 0)
        {
            flare.enabled = true;

            // The flag keeps the coroutine from starting again on every later frame.
            if (!ending)
            {
                this.ending = true;
                StartCoroutine(Ending());
            }
        }
        else
        {
            flare.enabled = false;
        }
    }

    public virtual IEnumerator Ending()
    {
        yield return new WaitForSeconds(20);
        this.fade.duration = 5;
        this.fade.fadeOut();
        yield return new WaitForSeconds(this.fade.duration);
        Application.LoadLevel("TITLE");
    }

    public virtual void Main()
    {
    }
}
