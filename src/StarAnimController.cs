using UnityEngine;

public class StarAnimController : MonoBehaviour
{
    public Animator animator; 
    
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Animator set in the Inspector with the one on this object.
        animator = GetComponent<Animator>();
    }

    public void Play(){
        animator.Play("star_anim_01");
        SoundManager.Instance.PlaySoundStar();
    }

    /// <summary>
    /// Returns to the resting state so Play can run the star animation again.
    /// </summary>
    public void Reset(){
        animator.Play("star_default");
    }
}
