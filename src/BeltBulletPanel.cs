/*
 * Shows a row of bullet images and hides one more per tenth of progress. All bullets come back
 * when the index reaches the array length. The panel starts hidden until Active is called.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Belt bullet panel class
/// </summary>
public class BeltBulletPanel : BaseBeltPanel {
    public Image[] bullets;

    private void Start () {
        this.gameObject.SetActive (false);
        ToogleBullets (true);
    }

    private void ToogleBullets (bool visible) {
        for ( int i = 0; i < this.bullets.Length; i++ ) {
            this.bullets[i].gameObject.SetActive (true);
        }
    }

    /* Active belt bullet */
    public override void Active () {
        this.gameObject.SetActive (true);
        this.ToogleBullets (true);
    }

    /* Deactive belt bullet */
    public override void DeActive () {
        this.gameObject.SetActive (false);
    }

    /* Update belt bullets on progress */
    public override void ShowProgress (float progress) {
        // Progress 0.35 gives index 3, which hides the fourth bullet. With 10 bullets, progress
        // 1.0 gives 10 and shows them all again. Negative indices do nothing.
        int bulletIndex = Mathf.FloorToInt (progress * 10);
        if ( bulletIndex < this.bullets.Length && bulletIndex >= 0 ) {
            this.bullets[bulletIndex].gameObject.SetActive (false);
        } else if ( bulletIndex == this.bullets.Length ) {
            this.ToogleBullets (true);
        }
    }
}
