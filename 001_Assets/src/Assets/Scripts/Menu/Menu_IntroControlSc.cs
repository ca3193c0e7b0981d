/*
 * Plays a timed intro sequence, started as a coroutine through StartIntro. Each frame slides and
 * blends along its own curves, and the text moves, fades and switches its localized message.
 * SkipIntro sets a flag that the loop reads after each yield, which cuts the sequence short. At
 * the end a back plate fades out, the intro objects are destroyed, an ad is requested and a
 * PlayerPrefs key is stored.
 */
using UnityEngine;
using System.Collections;

using Object = UnityEngine.Object;

[System.Serializable]
public class FrameAnimation
{
    public Transform FrameTr;
    public float StartTime;
    public AnimationCurve Xpos;
    public AnimationCurve Blend;
    public Material FrameMat;    
}

[System.Serializable]
public class Menu_IntroControlSc : MonoBehaviour 
{
    public Transform Root;
    public Camera Cam;    

    public FrameAnimation[] IntroAnim;
    public Transform TextDisp;
    public AnimationCurve TextAnimPosX;
    public AnimationCurve TextAnimBlend; 
	
    public bool skip;
    public  Animator skipBtn;
    private Renderer BackPlate;
    public void Start()
    {
        skip=false;
    }
    public void SkipIntro()
    {
        skip=true;
    }
	public IEnumerator StartIntro () 
	{        
		TextMesh TextDispRM=(TextMesh)TextDisp.GetComponent(typeof(TextMesh));       
       
        GameInfo.BtnBlock=true;
        Root.gameObject.SetActive(true);
        for(int i=0;i<IntroAnim.Length;i++)        
            IntroAnim[i].FrameMat= IntroAnim[i].FrameTr.renderer.material;  
        ScaleRoot();

        // IntroAnim needs at least four entries; the sequence ends six seconds after the fourth
        // frame starts.
        float totalTime=IntroAnim[3].StartTime+6;
        float animTime=0f;
        while(animTime<=totalTime)
        {
            animTime+=Time.deltaTime;
            for(int i=0;i<IntroAnim.Length;i++)
            {
                Vector3 framePos=IntroAnim[i].FrameTr.localPosition;
                // Curves are read in each frame's local time, e.g. StartTime 2 at animTime 3
                // evaluates the curve at 1.
                framePos.x=IntroAnim[i].Xpos.Evaluate(animTime-IntroAnim[i].StartTime);
                IntroAnim[i].FrameTr.localPosition=framePos;
                IntroAnim[i].FrameMat.SetFloat("_Blend",IntroAnim[i].Blend.Evaluate(animTime-IntroAnim[i].StartTime));
            }
            Vector3 textPos=TextDisp.position;
            textPos.x=TextAnimPosX.Evaluate(animTime);
            TextDisp.position=textPos;
            Color textColor=TextDispRM.color;
            textColor.a=TextAnimBlend.Evaluate(animTime);
            TextDispRM.color=textColor;

            // The second message shows for the first ten seconds, then the first one.
            if(animTime<=10)
              TextDispRM.text=Singleton<LocalizationController>.Instance.GetStr("INTRO_MESS_2");           
            else
              TextDispRM.text=Singleton<LocalizationController>.Instance.GetStr("INTRO_MESS_1");          
			yield return null;
            if(skip)
            {
                // Skipping jumps to one second before the end, so the final second still plays.
                animTime=totalTime-1;
                skip=false;
                skipBtn.SetTrigger("isHide");
            }
        } 
        BackPlate=Root.FindChild("BackPlate").renderer;
        animTime=1.0f;
        // Counts down from 1 at 0.8 per second, about 1.25 seconds, driving _Blend from 20 towards
        // 0.
        while(animTime>0)
        {            
            animTime-=Time.deltaTime*0.8f;
            BackPlate.material.SetFloat("_Blend",animTime*20);
            yield return null;
        }
        GameInfo.BtnBlock=false;
        Root.gameObject.SetActive(false);
        Destroy(Root.gameObject);
        Destroy(gameObject);  
        Singleton<CommercialController>.Instance.ShowInterstitialOrSkippableAdvertisement();
        PlayerPrefs.SetInt("IntroSuperDone", 1);
    }
    public void Clean()
    {
        Destroy(Root.gameObject);
        Destroy(gameObject);   
    }
    public Transform[] scaleAnchors;
    public void ScaleRoot()
    {
        float scaleVP=Cam.WorldToViewportPoint(scaleAnchors[0].position).y;
        float scaleHP=Cam.WorldToViewportPoint(scaleAnchors[1].position).x;        
        // Grows the root by 0.01 per step within this call, until anchor 0 reaches the viewport
        // top or anchor 1 reaches its left edge.
        while(scaleVP<1 && scaleHP>0 )
        {
            float scale=Root.localScale.x;
     
            scale+=0.01f;
            Root.localScale=new Vector3(scale,scale,scale);
     
            scaleVP=Cam.WorldToViewportPoint(scaleAnchors[0].position).y;
            scaleHP=Cam.WorldToViewportPoint(scaleAnchors[1].position).x;
        }
    }
}
