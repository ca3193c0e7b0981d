/*
 * Cross-fades this object's material to the active character's texture whenever the character
 * reader's selection changes, and does so only while no session is in progress. Start caches the
 * material and the reader. Each Update polls for a new selection, starts a blend toward it, and
 * advances the blend until the blend texture is committed as the main texture.
 */
using System;

[Serializable]
public class Menu_AvatarDisplaySc : UnityEngine.MonoBehaviour
{
    private UnityEngine.Material myMat;
    private Core_CharacteReaderSc CR;
    /// <summary>
    /// Starting at -1 means the first Update sees a change from any ActiveChar other than -1, and
    /// so animates to it.
    /// </summary>
    private int CurrentCharacter = -1;
    private bool ActiveAnim;
    private float Blend;
    private UnityEngine.Texture2D trgTex;
    public virtual void Start()
    {
        this.myMat = this.transform.renderer.material;
        this.CR = (Core_CharacteReaderSc)UnityEngine.GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
    }
    public virtual void Update()
    {
        if (!GameInfo.SessionInProgress)
        {
            this.CheckLastCharacter();
            this.UpdateAnimation();
        }
    }
    public virtual void CheckLastCharacter()
    {
        if (this.CurrentCharacter != this.CR.ActiveChar)
        {
            this.CurrentCharacter = this.CR.ActiveChar;
            this.AnimateTo(this.CR.GetCharTexture(this.CR.ActiveChar));
        }
    }
    public virtual void AnimateTo(UnityEngine.Texture2D newTex)
    {
        this.Blend = 0;
        // If an earlier fade was still running, its target becomes the main texture first, so the
        // new fade starts from that target.
        if (this.trgTex)
            this.myMat.SetTexture("_MainTex", this.trgTex);
        this.trgTex = newTex;
        this.myMat.SetTexture("_BlendTex", newTex);
        this.ActiveAnim = true;
    }
    /// <summary>
    /// Swaps the main texture at once. If a fade is running it keeps going and ends on newTex,
    /// because trgTex is replaced.
    /// </summary>
    public virtual void ChangeTo(UnityEngine.Texture2D newTex)
    {
        this.Blend = 0;
        this.trgTex = newTex;
        this.myMat.SetTexture("_MainTex", newTex);
    }
    public virtual void UpdateAnimation()
    {
        if (this.ActiveAnim)
        {
            // Each frame closes deltaTime*5 of the remaining gap. At 60 fps that is about 8%, so
            // Blend passes 0.96 after roughly 37 frames.
            this.Blend = UnityEngine.Mathf.Lerp(this.Blend, 1, UnityEngine.Time.deltaTime * 5);
            if (this.Blend > 0.96f)
            {
                this.Blend = 0;
                this.ActiveAnim = false;
                this.myMat.SetTexture("_MainTex", this.trgTex);
            }
        }
        this.myMat.SetFloat("_Blend", this.Blend);
    }
} // class Menu_AvatarDisplaySc
