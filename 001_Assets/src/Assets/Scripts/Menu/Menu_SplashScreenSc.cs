/// <summary>
/// Shows the splash plane on start. AnimateOff fades its material's _Blend from 16 toward 0 over
/// about 1.43 seconds, since it adds 0.7 × deltaTime per frame, and then hides the renderer.
/// </summary>
[System.Serializable]
public class Menu_SplashScreenSc : UnityEngine.MonoBehaviour
{
    private UnityEngine.Material myMat;

    public Menu_SplashScreenSc()
    {
    }

    public virtual void Start()
    {
        transform.renderer.enabled = true;
    }

    public virtual System.Collections.IEnumerator AnimateOff()
    {
        if (!myMat)
        {
            myMat = transform.renderer.material;
        }
        float anim = 0;
        while (anim < 1)
        {
            anim += UnityEngine.Time.deltaTime * 0.7f;
            myMat.SetFloat("_Blend", 16 * (1 - anim));
            yield return null;
        }
        transform.renderer.enabled = false;
    }
}
