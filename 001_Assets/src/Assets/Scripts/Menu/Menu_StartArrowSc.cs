/// <summary>
/// Drives the start button's arrow. Each frame it passes a press on to the main menu controller and
/// eases two material weights. AnimateTo starts a crossfade by loading the target texture into
/// _BlendTex. UpdateAnimation then raises Blend toward 1 and, once it passes 0.96, makes the target
/// the new _MainTex. ChangeTo swaps the texture at once instead. The glow rises only while the
/// target index is 0. FormatPrice lays out the soul and gem cost parts. AnimateLock hides them and
/// shows a lock label, and AnimatrSoulConsume counts the Price text down to zero.
/// </summary>
[System.Serializable]
public class Menu_StartArrowSc : UnityEngine.MonoBehaviour
{
    private Menu_BtnSc myBtn;
    private Menu_MainSc MainMenu;
    private UnityEngine.Material GlowMat;
    private UnityEngine.TextMesh MySoulsIndicator;
    /// <summary>
    /// Arrow textures indexed by the colorIndex given to AnimateTo and ChangeTo. AnimateLock uses
    /// index 3 for Souls, Gems and InApp and index 4 for Promo, so those calls need at least five
    /// entries.
    /// </summary>
    public UnityEngine.Texture2D[] Textures;
    /// <summary>
    /// Four price parts set by FormatPrice. Elements 0 and 2 hold the TextMesh for the soul and gem
    /// amounts, and elements 1 and 3 are shown and placed alongside them.
    /// </summary>
    public UnityEngine.Transform[] PriceElements;
    private UnityEngine.Transform LockIndi;
    private int CurrentTex;
    public bool ActiveAnim;
    /// <summary>
    /// Crossfade weight between _MainTex and _BlendTex, written to the arrow material every frame;
    /// it stays at 0 unless ActiveAnim is set.
    /// </summary>
    private float Blend;
    private UnityEngine.Material ArrowMat;
    private int trgTex;
    /// <summary>
    /// Glow strength eased toward 1 or 0 in UpdateAnimation; GlowSplash can push it to 3, from
    /// which it decays.
    /// </summary>
    public float GlowAnim;

    public Menu_StartArrowSc()
    {
    }

    /// <summary>
    /// Caches the button, the MenuControl main menu and the child materials and text; every other
    /// method here reads these, so none of them works before Start has run.
    /// </summary>
    public virtual void Start()
    {
        this.myBtn = (Menu_BtnSc)transform.GetComponent(typeof(Menu_BtnSc));
        this.MainMenu = (Menu_MainSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
        this.GlowMat = transform.FindChild("StartBtnGlow").renderer.material;
        this.ArrowMat = transform.FindChild("ArrowPlane").renderer.material;
        this.MySoulsIndicator =
            (UnityEngine.TextMesh)transform.FindChild("Price").
            GetComponent(typeof(UnityEngine.TextMesh));
        this.LockIndi = transform.FindChild("LockPrice");
    }

    public virtual void Update()
    {
        // Active is not cleared here, so the main menu call repeats every frame for as long as the
        // button keeps it set.
        if (this.myBtn.Active) this.MainMenu.StartBtnKlick();
        this.UpdateAnimation();
    }

    /// <summary>
    /// type picks the layout: 0 hides all four parts, 1 shows only souls, 2 only gems and 3 both in
    /// two rows; any other value changes nothing. Amounts are negated before display, so Soul =
    /// -1500 shows as 1,500 under the n0 grouping format.
    /// </summary>
    public virtual void FormatPrice(int type, int Soul, int Gem)
    {
        if (type == 0)
        {
            this.PriceElements[0].renderer.enabled = false;
            this.PriceElements[1].renderer.enabled = false;
            this.PriceElements[2].renderer.enabled = false;
            this.PriceElements[3].renderer.enabled = false;
        }
        if (type == 1)
        {
            this.PriceElements[0].renderer.enabled = true;
            this.PriceElements[1].renderer.enabled = true;
            this.PriceElements[2].renderer.enabled = false;
            this.PriceElements[3].renderer.enabled = false;
            this.PriceElements[0].localPosition = new UnityEngine.Vector3(0.0642575f, 0.05f, -0.038251f);
            this.PriceElements[1].localPosition = new UnityEngine.Vector3(0.0443838f, 0.05f, -0.038425f);
            ((UnityEngine.TextMesh)this.PriceElements[0].GetComponent(typeof(UnityEngine.TextMesh)))
                .text = (-Soul).ToString("n0");
        }
        if (type == 2)
        {
            this.PriceElements[0].renderer.enabled = false;
            this.PriceElements[1].renderer.enabled = false;
            this.PriceElements[2].renderer.enabled = true;
            this.PriceElements[3].renderer.enabled = true;
            this.PriceElements[2].localPosition = new UnityEngine.Vector3(0.0642575f, 0.05f, -0.038251f);
            this.PriceElements[3].localPosition = new UnityEngine.Vector3(0.0443838f, 0.05f, -0.038425f);
            ((UnityEngine.TextMesh)this.PriceElements[2].GetComponent(typeof(UnityEngine.TextMesh)))
                .text = (-Gem).ToString("n0");
        }
        if (type == 3)
        {
            this.PriceElements[0].renderer.enabled = true;
            this.PriceElements[1].renderer.enabled = true;
            this.PriceElements[2].renderer.enabled = true;
            this.PriceElements[3].renderer.enabled = true;
            // With both costs shown, the soul pair moves to z of about -0.022 and the gem pair to
            // about -0.056, on either side of the -0.038 used for a single row.
            this.PriceElements[0].localPosition = new UnityEngine.Vector3(0.0642574f, 0.05f, -0.021992f);
            this.PriceElements[1].localPosition = new UnityEngine.Vector3(0.0443837f, 0.05f, -0.022169f);
            this.PriceElements[2].localPosition = new UnityEngine.Vector3(0.064258f, 0.05f, -0.05607f);
            this.PriceElements[3].localPosition = new UnityEngine.Vector3(0.0443838f, 0.05f, -0.056246f);
            ((UnityEngine.TextMesh)this.PriceElements[0].GetComponent(typeof(UnityEngine.TextMesh)))
                .text = (-Soul).ToString("n0");
            ((UnityEngine.TextMesh)this.PriceElements[2].GetComponent(typeof(UnityEngine.TextMesh)))
                .text = (-Gem).ToString("n0");
        }
    }

    /// <summary>
    /// Counts the Price text down to 0 over about one second of frames. Lerp clamps its factor, so
    /// the last frame shows 0; for a starting value of 300, the text reads 150 after 0.5 s.
    /// </summary>
    public virtual System.Collections.IEnumerator AnimatrSoulConsume()
    {
        // Text of one character or less is left as it is, and the coroutine ends at once.
        if (this.MySoulsIndicator.text.Length > 1)
        {
            int CurrentSlous = default(int);
            if (((string)this.MySoulsIndicator.text) != ((string)null) &&
                ((string)this.MySoulsIndicator.text) != string.Empty)
            {
                try
                {
                    CurrentSlous = int.Parse(this.MySoulsIndicator.text);
                }
                catch (System.Exception)
                {
                    // Text that int.Parse rejects counts down from 0, so it shows 0 for the whole
                    // run.
                    CurrentSlous = 0;
                }
            }
            float ConsumeAnim = default(float);
            float SoulsAnim = default(float);
            while (ConsumeAnim < 1)
            {
                ConsumeAnim += UnityEngine.Time.deltaTime;
                SoulsAnim = (float)UnityEngine.Mathf.FloorToInt(UnityEngine.Mathf.Lerp((float)CurrentSlous, 0f,
                    ConsumeAnim));
                this.MySoulsIndicator.text = SoulsAnim.ToString();
                yield return null;
            }
        }
    }

    /// <summary>
    /// Formats the number with n0, so 2500 becomes 2,500 in cultures that group with commas, then
    /// uses the string overload.
    /// </summary>
    public virtual void AnimateLock(int price, lockPriceType priceType)
    {
        this.AnimateLock(price.ToString("n0"), priceType);
    }

    /// <summary>
    /// Hides the cost layout, picks the soul or gem icon and the text colour, and starts a fade to
    /// texture 3, or to texture 4 for Promo. A priceType that matches none of the four branches
    /// skips all of that but still shows the label.
    /// </summary>
    public virtual void AnimateLock(string price, lockPriceType priceType)
    {
        this.FormatPrice(0, 0, 0);
        if (priceType == lockPriceType.Souls)
        {
            this.LockIndi.FindChild("SoulIcon").renderer.enabled = true;
            this.LockIndi.FindChild("GemIcon").renderer.enabled = false;
            ((UnityEngine.TextMesh)this.LockIndi.GetComponent(typeof(UnityEngine.TextMesh)))
                .color = new UnityEngine.Color32(66, 220, 247, 255);
            this.AnimateTo(3);
        }
        else if (priceType == lockPriceType.Gems)
        {
            this.LockIndi.FindChild("SoulIcon").renderer.enabled = false;
            this.LockIndi.FindChild("GemIcon").renderer.enabled = true;
            ((UnityEngine.TextMesh)this.LockIndi.GetComponent(typeof(UnityEngine.TextMesh)))
                .color = new UnityEngine.Color32(254, 96, 135, 255);
            this.AnimateTo(3);
        }
        else if (priceType == lockPriceType.InApp)
        {
            this.LockIndi.FindChild("SoulIcon").renderer.enabled = false;
            this.LockIndi.FindChild("GemIcon").renderer.enabled = false;
            ((UnityEngine.TextMesh)this.LockIndi.GetComponent(typeof(UnityEngine.TextMesh)))
                .color = new UnityEngine.Color32(66, 220, 247, 255);
            this.AnimateTo(3);
        }
        else if (priceType == lockPriceType.Promo)
        {
            this.LockIndi.FindChild("SoulIcon").renderer.enabled = false;
            this.LockIndi.FindChild("GemIcon").renderer.enabled = false;
            ((UnityEngine.TextMesh)this.LockIndi.GetComponent(typeof(UnityEngine.TextMesh)))
                .color = new UnityEngine.Color32(66, 220, 247, 255);
            this.AnimateTo(4);
        }
        // AnimateTo deactivates LockIndi, so it has to be switched back on after the fade starts,
        // or the label would never appear.
        this.LockIndi.gameObject.SetActive(true);
        ((UnityEngine.TextMesh)this.LockIndi.GetComponent(typeof(UnityEngine.TextMesh))).text =
            price;
    }

    public virtual int GetTrgTex()
    {
        return this.trgTex;
    }

    /// <summary>
    /// The target goes into _BlendTex while _MainTex keeps the last committed texture until
    /// UpdateAnimation swaps it in. A call during a running fade restarts it from 0 toward the new
    /// target, and the call also hides the lock label.
    /// </summary>
    public virtual void AnimateTo(int colorIndex)
    {
        this.Blend = 0;
        this.trgTex = colorIndex;
        this.ArrowMat.SetTexture("_BlendTex", this.Textures[this.trgTex]);
        this.ActiveAnim = true;
        this.LockIndi.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches the arrow texture at once with no fade and cancels any fade already running.
    /// </summary>
    public virtual void ChangeTo(int colorIndex)
    {
        this.trgTex = colorIndex;
        this.Blend = 0;
        this.ActiveAnim = false;
        this.ArrowMat.SetTexture("_MainTex", this.Textures[colorIndex]);
        this.LockIndi.gameObject.SetActive(false);
    }

    public virtual void UpdateAnimation()
    {
        // The glow eases toward 1 at rate 8 when the target is texture 0 and toward 0 at rate 5
        // for any other target. Both lerps scale by deltaTime, so their speed shifts a little with
        // frame rate.
        if (this.trgTex == 0)
            this.GlowAnim = UnityEngine.Mathf.Lerp(this.GlowAnim, 1, UnityEngine.Time.deltaTime * 8);
        else this.GlowAnim = UnityEngine.Mathf.Lerp(this.GlowAnim, 0, UnityEngine.Time.deltaTime * 5);
        if (this.ActiveAnim)
        {
            // At 60 fps each step covers 5 percent of what remains to 1, so Blend passes 0.96
            // after about 63 frames, a little over a second.
            this.Blend = UnityEngine.Mathf.Lerp(this.Blend, 1, UnityEngine.Time.deltaTime * 3);
            if (this.Blend > 0.96f)
            {
                // Once _MainTex holds the target, the weight drops back to 0, which is written
                // below in the same frame.
                this.Blend = 0;
                this.ActiveAnim = false;
                this.ArrowMat.SetTexture("_MainTex", this.Textures[this.trgTex]);
            }
        }
        this.ArrowMat.SetFloat("_Blend", this.Blend);
        this.GlowMat.SetFloat("_Blend", this.GlowAnim);
    }

    /// <summary>
    /// Sets the glow above its normal range; UpdateAnimation then eases it back toward 1 or 0.
    /// </summary>
    public virtual void GlowSplash()
    {
        this.GlowAnim = 3;
    }
}
