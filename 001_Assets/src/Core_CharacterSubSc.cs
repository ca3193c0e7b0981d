/*
 * Drives the visible character model, and an optional second morph form, so that it follows this
 * physics object. Update copies this object's position and yaw into CharacterPivot, smooths its
 * height and tilt, and switches to or from the morph form when CC.ActiveBoostTime changes. AnimTrg
 * picks which Animation every Anim_* call plays on, and CanPlayAnim gates most of those calls.
 * Coroutines move the materials between shaders: ChangeShader index 2 for the menu, 1 for the
 * running character and 3 for the running morph form. LoadSubChar reads CharacterMat, MorfMat and
 * MorfMesh, so those public fields must be set before it runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Core_CharacterSubSc : MonoBehaviour
{
    private Core_CharacterControllerSc CC;
    private Core_CharacteReaderSc CR;
    private FxControlSc FX;
    [NonSerialized]
    public Transform CharacterPivot;
    [NonSerialized]
    public Transform CharacterMesh;
    [NonSerialized]
    public Animation CharacterAnim;
    [NonSerialized]
    public Material CharacterMat;
    [NonSerialized]
    public Renderer CharacterRen;
    [NonSerialized]
    public Transform MorfMesh;
    [NonSerialized]
    public Animation MorfAnim;
    [NonSerialized]
    public Material MorfMat;
    [NonSerialized]
    public Renderer MorfRen;
    /// <summary>
    /// Two MorfShader materials that LoadSubChar builds when a morph mesh exists: index 0 carries
    /// the character's main texture and index 1 the morph form's.
    /// </summary>
    private Material[] SubMurfMat = new Material[2];
    public Shader MorfShader;
    [NonSerialized]
    public Animation AnimTrg;
    /// <summary>
    /// Target tilt set through UpdateCharX. Update turns it into a rotation of CharacterPivot
    /// around X.
    /// </summary>
    private float CharX_targetX;
    private bool CharX_wasUpdated;
    /// <summary>
    /// Cleared by BlockAnimations and set again by SartSpawnloop, ActivateSubRun and
    /// Anim_Ressurect. While it is false, the run, jump, land, slip and slide calls do nothing, and
    /// so do the particle updates.
    /// </summary>
    private bool CanPlayAnim = true;
    /// <summary>
    /// Last CC.RunSpeed seen by Update, so the Run clip speed is rewritten only when the value
    /// changes.
    /// </summary>
    private float StoredRunSpeed;
    [NonSerialized]
    public bool BoostMorfSwitch;
    private bool CanShadowCast;
    [NonSerialized]
    public Vector3 ShadowCasterPos = new Vector3(0f, 0f, 0f);
    [NonSerialized]
    public float ShadowCasterR;
    /// <summary>
    /// Stays between 0.41, the shadowed value, and 1, fully lit. UpdateShadow eases it and writes
    /// it to _Shadow.
    /// </summary>
    private float ShadowAnim = 1f;
    private bool CanHeatCast;
    [NonSerialized]
    public Vector3 HeatCasterPos = new Vector3(0f, 0f, 0f);
    [NonSerialized]
    public float HeatCasterR;
    [NonSerialized]
    public float HeatCasterPow;
    /// <summary>
    /// Eased toward HeatCasterPow inside the heat radius and toward 0 outside it, then written to
    /// _HeatPow.
    /// </summary>
    private float HeatAnim;
    /// <summary>
    /// Both curves are keyed by CC.RunSpeed and give lerp rates per second: this one for the X
    /// tilt, RunSpeedToYSmooth for the height follow.
    /// </summary>
    public AnimationCurve RunSpeedToXAngleSpeed;
    public AnimationCurve RunSpeedToYSmooth;
    public float XAngleFactor;
    public AnimationCurve DeathCrushSpeedAnim;
    private bool Active;
    private ParticleSystem GroundDust;
    private ParticleSystem JumpRocks;
    private ParticleSystem SlideDust;
    private ParticleSystem SlideRocks;
    public Shader shader_Run;
    public Shader shader_Menu;
    public Shader shader_Morph;
    public Texture2D tex_MenuNoise;
    public Color shader_HeatColor;
    private Texture2D Char_Texture;
    private Texture2D Morph_Texture;
    public bool anim_ressLock;
    private RessurectFx ressFx;
    private float MorphShaderAnim;
    private int AnimTarget;
    private float MorphShaderAnimTime;
    public AnimationCurve MorphFxAnim;
    public Shader MorphShader;
    public Transform MorfFx;
    /// <summary>
    /// Set 0.1 s after SartSpawnloop starts and cleared by ActivateSubRun. While it is set and the
    /// character is idle, Update puts the menu shader back whenever the material holds any other
    /// shader.
    /// </summary>
    private bool idleShaderCheck;
    /// <summary>
    /// True while a character-change coroutine is animating CharacterMat.
    /// </summary>
    public bool CharChangeLock;

    /// <summary>
    /// Cached references are looked up only if they are not already set. Each of the four particle
    /// child names must exist under this transform, or the GetComponent call on the missing child
    /// fails.
    /// </summary>
    public virtual void Start()
    {
        if (!CC)
            CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        if (!FX)
            FX = (FxControlSc)GameObject.Find("FXContainer").GetComponent(typeof(FxControlSc));
        if (!CR)
            CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
        GroundDust = (ParticleSystem)transform.FindChild("GroundDust").GetComponent(typeof(ParticleSystem));
        SlideDust = (ParticleSystem)transform.FindChild("SlideDust").GetComponent(typeof(ParticleSystem));
        SlideRocks = (ParticleSystem)transform.FindChild("SlideRocks").GetComponent(typeof(ParticleSystem));
        JumpRocks = (ParticleSystem)transform.FindChild("JumpRocks").GetComponent(typeof(ParticleSystem));
        // Polls particle state every 0.3 s, starting at once, instead of every frame.
        InvokeRepeating("UpdateParticelse", 0f, 0.3f);
    }

    /// <summary>
    /// Index 2 puts the menu ghost shader on the character, 1 the run shader on the character, and
    /// 3 the run shader on the morph material. Any other index changes nothing. The main texture is
    /// read before each shader swap and set again after it, so it carries over to the new shader.
    /// </summary>
    public virtual void ChangeShader(int index)
    {
        if (index == 2)
        {
            Char_Texture = (Texture2D)CharacterMat.GetTexture("_MainTex");
            CharacterMat.shader = shader_Menu;
            CharacterMat.SetTexture("_MainTex", Char_Texture);
            CharacterMat.SetTexture("_GhostTex", tex_MenuNoise);
            // Vertex push scales with the active character's FxScale: an FxScale of 2 gives 0.004.
            CharacterMat.SetFloat("_VertexPush", 0.002f * CR.CharacterData[CR.ActiveChar].FxScale);
            CharacterMat.SetFloat("_Blend", 0.6f);
            CharacterMat.SetFloat("_Blend2", 1f);
            CharacterMat.SetFloat("_Hide", 1f);
            CharacterMat.SetColor("_Glow", CR.CharacterData[CR.ActiveChar].FxColor);
        }
        if (index == 1)
        {
            Char_Texture = (Texture2D)CharacterMat.GetTexture("_MainTex");
            CharacterMat.shader = shader_Run;
            CharacterMat.SetTexture("_MainTex", Char_Texture);
            CharacterMat.SetFloat("_Shadow", 1f);
            CharacterMat.SetColor("_HeatColor", shader_HeatColor);
            // Queue 2000 is Unity's opaque Geometry queue. It undoes the 2999 and 3001 queues the
            // morph coroutines assign.
            CharacterMat.renderQueue = 2000;
        }
        if (index == 3)
        {
            Morph_Texture = (Texture2D)MorfMat.GetTexture("_MainTex");
            MorfMat.shader = shader_Run;
            MorfMat.SetTexture("_MainTex", Morph_Texture);
            MorfMat.SetFloat("_Shadow", 1f);
            MorfMat.SetColor("_HeatColor", shader_HeatColor);
            MorfMat.renderQueue = 2000;
        }
    }

    /// <summary>
    /// Repeats Start's lookups so that it works whether or not Start has run yet. It then records
    /// in CC.CanMorf whether a morph mesh exists and hands both meshes, the morph one possibly
    /// null, to FX.ScanRig. Last, it starts the idle spawn loop.
    /// </summary>
    public virtual void LoadSubChar()
    {
        if (!CC)
            CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        if (!FX)
            FX = (FxControlSc)GameObject.Find("FXContainer").GetComponent(typeof(FxControlSc));
        if (!CR)
            CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
        if (MorfMesh)
            CC.CanMorf = true;
        else
            CC.CanMorf = false;
        if (MorfMesh)
        {
            SubMurfMat[0] = new Material(MorfShader);
            SubMurfMat[1] = new Material(MorfShader);
            SubMurfMat[0].SetTexture("_MainTex", CharacterMat.GetTexture("_MainTex"));
            SubMurfMat[1].SetTexture("_MainTex", MorfMat.GetTexture("_MainTex"));
            SubMurfMat[0].SetFloat("_Higth", 0.3f);
            SubMurfMat[1].SetFloat("_Higth", 0.3f);
        }
        FX.ScanRig(CharacterMesh, MorfMesh);
        StartCoroutine_Auto(SartSpawnloop());
    }

    /// <summary>
    /// Holds anim_ressLock while the form in use fades in through MorphShader. _Higth goes from 0.3
    /// to 0 at 0.5 per second, about 2 s, or roughly 120 frames at 60 fps. The material keeps
    /// MorphShader when the coroutine ends.
    /// </summary>
    public virtual IEnumerator Anim_RessurectionIn()
    {
        anim_ressLock = true;
        if (!ressFx)
            ressFx = (RessurectFx)GameObject.Find("Fx_Ressurect").GetComponent(typeof(RessurectFx));
        Material trgMat = null;
        if ((UnityEngine.Object)AnimTrg == (UnityEngine.Object)CharacterAnim)
            trgMat = CharacterRen.material;
        else
            trgMat = MorfRen.material;
        Texture trgTex = trgMat.GetTexture("_MainTex");
        trgMat.shader = MorphShader;
        trgMat.SetTexture("_MainTex", trgTex);
        trgMat.SetFloat("_Higth", 0.3f);
        trgMat.SetFloat("_MiddlePos", 0f);
        ressFx.Animate();
        float morphAnimation = 0f;
        while (morphAnimation < 1f)
        {
            morphAnimation += Time.deltaTime * 0.5f;
            trgMat.SetFloat("_Higth", Mathf.Lerp(0.3f, 0.0f, morphAnimation));
            yield return null;
        }
        anim_ressLock = false;
    }

    /// <summary>
    /// Reverse of the fade-in: _Higth goes from 0 to 0.3, and then ChangeShader(1) puts the run
    /// shader back on CharacterMat.
    /// </summary>
    public virtual IEnumerator Anim_RessurectionOut()
    {
        Material trgMat = null;
        if ((UnityEngine.Object)AnimTrg == (UnityEngine.Object)CharacterAnim)
            trgMat = CharacterRen.material;
        else
            trgMat = MorfRen.material;
        Texture trgTex = trgMat.GetTexture("_MainTex");
        trgMat.shader = MorphShader;
        trgMat.SetTexture("_MainTex", trgTex);
        trgMat.SetFloat("_Higth", 0.0f);
        trgMat.SetFloat("_MiddlePos", 0.0f);
        float morphAnimation = 0f;
        while (morphAnimation < 1f)
        {
            // The step is capped at 0.03 per frame, so a long frame cannot skip the fade. It
            // always takes at least 34 frames, and at 60 fps it advances by about 0.0167 a frame,
            // which is about 1 s.
            morphAnimation += Mathf.Clamp(Time.deltaTime, 0.0f, 0.03f);
            trgMat.SetFloat("_Higth", Mathf.Lerp(0.0f, 0.3f, morphAnimation));
            yield return null;
        }
        ChangeShader(1);
    }

    /// <summary>
    /// Morphs from human form into the morph form over about 1 s: the character dissolves downward
    /// while the morph mesh appears. Render queues 2999, 3001 and 3002 draw the character, the
    /// morph form and the effect in that order. A missing Morph clip is only logged.
    /// </summary>
    public virtual IEnumerator Anim_MorfForm()
    {
        // Extra effect scale, applied only when CR.ActiveChar is 4.
        float FxScale = 1.7f;
        if (CanPlayAnim)
        {
            if (!CharacterAnim["Morph"])
                Debug.LogError("Current Character don't have Morph animation.");
            if (!MorfAnim["Morph"])
                Debug.LogError("Current Animalform don't have Morph animation.");
            Texture CharTex = CharacterRen.material.GetTexture("_MainTex");
            Texture MorphTex = MorfRen.material.GetTexture("_MainTex");
            CharacterRen.material.shader = MorphShader;
            MorfRen.material.shader = MorphShader;
            CharacterRen.material.renderQueue = 2999;
            MorfRen.material.renderQueue = 3001;
            CharacterRen.material.SetTexture("_MainTex", CharTex);
            MorfRen.material.SetTexture("_MainTex", MorphTex);
            CharacterRen.material.SetFloat("_Higth", 0.3f);
            CharacterRen.material.SetFloat("_MiddlePos", 0f);
            MorfRen.material.SetFloat("_Higth", 0.3f);
            MorfRen.material.SetFloat("_MiddlePos", 0f);
            AnimTrg = MorfAnim;
            MorfMesh.gameObject.SetActive(true);
            if (!CC.Dead)
            {
                CharacterAnim.CrossFadeQueued("Morph", 0.25f, QueueMode.PlayNow);
                MorfAnim.CrossFadeQueued("Morph", 0.25f, QueueMode.PlayNow);
            }
            Material FxMat = MorfFx.GetChild(0).renderer.material;
            Transform FxMesh = MorfFx.GetChild(0);
            MorfFx.gameObject.SetActive(true);
            FxMat.renderQueue = 3002;
            if (CR.ActiveChar == 4)
            {
                MorfFx.localScale = new Vector3(FxScale, FxScale, FxScale);
            }
            float morphAnimation = 0f;
            while (morphAnimation < 1f)
            {
                morphAnimation += Time.deltaTime;
                // The character's _MiddlePos runs from -0.05 to -0.75. It falls below -0.45 once
                // the lerp passes -0.4, which is when morphAnimation exceeds about 0.571, so the
                // character mesh is hidden a little past halfway.
                if (Mathf.Lerp(0f, -0.7f, morphAnimation) - 0.05f < -0.45f && CharacterMesh.gameObject.active)
                    CharacterMesh.gameObject.SetActive(false);
                // Places the effect 0.15 above the pivot, plus an offset along the pivot's local Z
                // that slides from -0.15 to 0.15, so it sweeps forward with the character's
                // facing.
                MorfFx.position = CharacterPivot.position + new Vector3(0f, 0.15f, 0f) + (CharacterPivot.TransformPoint(new Vector3(0f, 0f, Mathf.Lerp(-0.15f, 0.15f, morphAnimation))) - CharacterPivot.position);
                MorfFx.eulerAngles = CharacterPivot.eulerAngles + new Vector3(90f, 0f, 0f);
                float fxAnim = MorphFxAnim.Evaluate(morphAnimation);
                FxMat.SetFloat("_Blend", fxAnim);
                // Maps the curve value from 0..1 to a scale of 0.5..1. A curve value of 0.4 gives
                // 0.7, or 1.19 for character 4.
                fxAnim = fxAnim * 0.5f + 0.5f;
                MorfFx.localScale = new Vector3(fxAnim, fxAnim, fxAnim) * (CR.ActiveChar == 4 ? FxScale : 1f);
                // Spins the effect mesh at 150 degrees per second around its local Y.
                float y = FxMesh.localEulerAngles.y + Time.deltaTime * 150f;
                Vector3 localEulerAngles = FxMesh.localEulerAngles;
                localEulerAngles.y = y;
                FxMesh.localEulerAngles = localEulerAngles;
                // When the session ends mid-morph, the loop stops and the block below returns to
                // idle human form.
                if (!GameInfo.SessionInProgress)
                    break;
                CharacterRen.material.SetFloat("_MiddlePos", Mathf.Lerp(0.0f, -0.7f, morphAnimation) - 0.05f);
                MorfRen.material.SetFloat("_MiddlePos", Mathf.Lerp(0.6f, 0.0f, morphAnimation) + 0.05f);
                yield return null;
            }
            if (!GameInfo.SessionInProgress)
            {
                MorfFx.gameObject.SetActive(false);
                MorfMesh.gameObject.SetActive(false);
                AnimTrg = CharacterAnim;
                CharacterMesh.gameObject.SetActive(true);
                AnimTrg.Play("IdleSpawn");
                ChangeShader(1);
            }
            if (GameInfo.SessionInProgress)
            {
                // The session is still running: the morph form stays as the visible runner, with
                // the run shader on its material.
                CharacterMesh.gameObject.SetActive(false);
                MorfFx.gameObject.SetActive(false);
                ChangeShader(3);
                if (!CC.Dead)
                    MorfAnim.CrossFadeQueued("Run", 0.25f, QueueMode.PlayNow);
            }
        }
    }

    /// <summary>
    /// Switches back to human form at once, with no dissolve.
    /// </summary>
    public virtual void RessurectMorph()
    {
        CharacterMesh.gameObject.SetActive(true);
        AnimTrg = CharacterAnim;
        MorfMesh.gameObject.SetActive(false);
        ChangeShader(1);
    }

    /// <summary>
    /// Non-coroutine entry point, so Update can start the morph back with the restriction in force.
    /// </summary>
    public virtual void Anim_MorfCharacter()
    {
        this.StartCoroutine_Auto(Anim_MorfCharacter(false));
    }

    /// <summary>
    /// Reverse of Anim_MorfForm. The morph form dissolves while the character appears, and the
    /// effect is never scaled by FxScale here. BypassRestriction lets the morph run even after
    /// BlockAnimations.
    /// </summary>
    public virtual IEnumerator Anim_MorfCharacter(bool BypassRestriction)
    {
        bool changeAnimSwitch = false;
        if (CanPlayAnim || BypassRestriction)
        {
            Texture CharTex = CharacterRen.material.GetTexture("_MainTex");
            Texture MorphTex = MorfRen.material.GetTexture("_MainTex");
            CharacterRen.material.shader = MorphShader;
            MorfRen.material.shader = MorphShader;
            CharacterRen.material.renderQueue = 2999;
            MorfRen.material.renderQueue = 3001;
            CharacterRen.material.SetTexture("_MainTex", CharTex);
            MorfRen.material.SetTexture("_MainTex", MorphTex);
            CharacterRen.material.SetFloat("_Higth", 0.3f);
            CharacterRen.material.SetFloat("_MiddlePos", 0f);
            MorfRen.material.SetFloat("_Higth", 0.3f);
            MorfRen.material.SetFloat("_MiddlePos", 0f);
            // AnimTrg is switched to the character before the loop, so the Anim_Run call at 70%
            // crossfades the character's Run clip.
            AnimTrg = CharacterAnim;
            CharacterMesh.gameObject.SetActive(true);
            Material FxMat = MorfFx.GetChild(0).renderer.material;
            Transform FxMesh = MorfFx.GetChild(0);
            MorfFx.gameObject.SetActive(true);
            FxMat.renderQueue = 3002;
            if (!CC.Dead && GameInfo.SessionInProgress)
            {
                CharacterAnim.CrossFadeQueued("Morph_2", 0.25f, QueueMode.PlayNow);
                MorfAnim.CrossFadeQueued("Morph", 0.25f, QueueMode.PlayNow);
                changeAnimSwitch = false;
            }
            float morphAnimation = 0f;
            while (morphAnimation < 1f)
            {
                morphAnimation += Time.deltaTime;
                MorfFx.position = CharacterPivot.position + new Vector3(0f, 0.15f, 0f) + (CharacterPivot.TransformPoint(new Vector3(0f, 0f, Mathf.Lerp(-0.15f, 0.15f, morphAnimation))) - CharacterPivot.position);
                MorfFx.eulerAngles = CharacterPivot.eulerAngles + new Vector3(90f, 0f, 0f);
                float fxAnim = MorphFxAnim.Evaluate(morphAnimation);
                FxMat.SetFloat("_Blend", fxAnim);
                fxAnim = fxAnim * 0.5f + 0.5f;
                MorfFx.localScale = new Vector3(fxAnim, fxAnim, fxAnim);
                float y = FxMesh.localEulerAngles.y + Time.deltaTime * 150f;
                Vector3 localEulerAngles = FxMesh.localEulerAngles;
                localEulerAngles.y = y;
                FxMesh.localEulerAngles = localEulerAngles;
                if (!GameInfo.SessionInProgress)
                    break;
                // Hides the morph mesh at the same point, morphAnimation above about 0.571, that
                // Anim_MorfForm uses for the character mesh.
                if (Mathf.Lerp(0f, -0.7f, morphAnimation) - 0.05f < -0.45f && MorfMesh.gameObject.active)
                    MorfMesh.gameObject.SetActive(false);
                // Fires once per morph. Anim_Run still checks CanPlayAnim, so with the bypass and
                // animations blocked, no Run clip is started.
                if (morphAnimation > 0.7f && !changeAnimSwitch)
                {
                    changeAnimSwitch = true;
                    Anim_Run();
                }
                MorfRen.material.SetFloat("_MiddlePos", Mathf.Lerp(0.0f, -0.7f, morphAnimation));
                CharacterRen.material.SetFloat("_MiddlePos", Mathf.Lerp(0.6f, 0.0f, morphAnimation));
                yield return null;
            }
            if (!GameInfo.SessionInProgress)
            {
                MorfFx.gameObject.SetActive(false);
                MorfMesh.gameObject.SetActive(false);
                AnimTrg = CharacterAnim;
                CharacterMesh.gameObject.SetActive(true);
                AnimTrg.Play("IdleSpawn");
                ChangeShader(1);
            }
            if (GameInfo.SessionInProgress)
            {
                MorfMesh.gameObject.SetActive(false);
                ChangeShader(1);
            }
        }
    }

    /// <summary>
    /// Resets to idle human form with the menu shader and turns on shadow and heat casting. The
    /// pivot snaps to this object's position with a yaw of 270. After 0.1 s it turns on the idle
    /// shader check.
    /// </summary>
    public virtual IEnumerator SartSpawnloop()
    {
        this.AnimTrg = this.CharacterAnim;
        this.CanPlayAnim = true;
        this.Anim_IdleSpawn();
        this.CanShadowCast = true;
        this.CanHeatCast = true;
        this.ChangeShader(2);
        this.CharacterPivot.position = this.transform.position;
        this.CharacterPivot.eulerAngles = new Vector3(this.CharacterPivot.eulerAngles.x, 270f, this.CharacterPivot.eulerAngles.z);
        yield return new WaitForSeconds(0.1f);
        this.idleShaderCheck = true;
    }

    /// <summary>
    /// Starts running. Gravity is turned on for this body, and the idle shader check is turned off
    /// because the run shader will be used.
    /// </summary>
    public virtual void ActivateSubRun()
    {
        CanPlayAnim = true;
        Anim_Run();
        Active = true;
        this.GetComponent<Rigidbody>().useGravity = true;
        idleShaderCheck = false;
    }

    /// <summary>
    /// Returns to human form. Velocity is zeroed and gravity turned off, so the body stays in
    /// place, and the spawn loop starts again.
    /// </summary>
    public virtual void DeActivateSubRun()
    {
        MorfMesh.gameObject.SetActive(false);
        CharacterMesh.gameObject.SetActive(true);
        AnimTrg = CharacterAnim;
        rigidbody.velocity = Vector3.zero;
        rigidbody.useGravity = false;
        Active = false;
        StartCoroutine_Auto(SartSpawnloop());
    }

    /// <summary>
    /// Two phases. First the vertices push out to 0.003 times FxScale and _Blend rises to 1 at 5
    /// per second, about 0.2 s. Then both fall back, together with _Blend2, at 3 per second, about
    /// 0.33 s. The last values written come from the final frame before the counter reaches 1, so
    /// they sit near the end values but not exactly on them.
    /// </summary>
    public virtual IEnumerator AnimateCharChangeOut()
    {
        CharChangeLock = true;
        float changeAnim = 0f;
        while (changeAnim < 1f)
        {
            CharacterMat.SetFloat("_VertexPush", Mathf.Lerp(0.001f, 0.003f * CR.CharacterData[CR.ActiveChar].FxScale, changeAnim));
            CharacterMat.SetFloat("_Blend", Mathf.Lerp(0.6f, 1f, changeAnim));
            changeAnim += Time.deltaTime * 5f;
            yield return null;
        }
        changeAnim = 0.0f;
        while (changeAnim < 1f)
        {
            CharacterMat.SetFloat("_VertexPush", Mathf.Lerp(0.003f * CR.CharacterData[CR.ActiveChar].FxScale, 0.001f, changeAnim));
            CharacterMat.SetFloat("_Blend", Mathf.Lerp(1f, 0.0f, changeAnim));
            CharacterMat.SetFloat("_Blend2", Mathf.Lerp(1f, 0.0f, changeAnim));
            changeAnim += Time.deltaTime * 3f;
            yield return null;
        }
        CharChangeLock = false;
    }

    /// <summary>
    /// Sets both blends to zero at once, with no animation.
    /// </summary>
    public virtual void AnimateGameStart()
    {
        CharacterMat.SetFloat("_Blend2", 0.0f);
        CharacterMat.SetFloat("_Blend", 0.0f);
    }

    /// <summary>
    /// Fades the ghost look in. The step is capped at 0.06 per frame, so it takes at least 17
    /// frames, about 0.28 s at 60 fps. It then writes the exact resting values: _Blend and _Blend2
    /// match those ChangeShader(2) sets.
    /// </summary>
    public virtual IEnumerator AnimateCharChangeIn()
    {
        CharChangeLock = true;
        CharacterMat.SetFloat("_Blend2", 0.0f);
        float changeAnim = 0f;
        while (changeAnim < 1f)
        {
            CharacterMat.SetFloat("_VertexPush", Mathf.Lerp(0.003f * CR.CharacterData[CR.ActiveChar].FxScale, 0.001f, changeAnim));
            CharacterMat.SetFloat("_Blend", Mathf.Lerp(0.0f, 0.6f, changeAnim));
            CharacterMat.SetFloat("_Blend2", Mathf.Lerp(0.0f, 1f, changeAnim));
            changeAnim += Mathf.Clamp(Time.deltaTime * 4f, 0.0f, 0.06f);
            yield return null;
        }
        CharacterMat.SetFloat("_VertexPush", 0.001f);
        CharacterMat.SetFloat("_Blend", 0.6f);
        CharacterMat.SetFloat("_Blend2", 1f);
        CharChangeLock = false;
    }

    /// <summary>
    /// Pushes the menu ghost out over 0.5 s and fades _Blend to 0 over 1 s, then switches the
    /// character to the run shader.
    /// </summary>
    public virtual IEnumerator AnimateStartRun()
    {
        float changeAnim = 0f;
        while (changeAnim < 1f)
        {
            CharacterMat.SetFloat("_VertexPush", Mathf.Lerp(0.001f, 0.003f * CR.CharacterData[CR.ActiveChar].FxScale, changeAnim));
            CharacterMat.SetFloat("_Blend", Mathf.Lerp(0.6f, 1f, changeAnim));
            changeAnim += Time.deltaTime * 2f;
            yield return null;
        }
        changeAnim = 0.0f;
        while (changeAnim < 1f)
        {
            CharacterMat.SetFloat("_VertexPush", Mathf.Lerp(0.003f * CR.CharacterData[CR.ActiveChar].FxScale, 0.001f, changeAnim));
            CharacterMat.SetFloat("_Blend", Mathf.Lerp(1f, 0.0f, changeAnim));
            changeAnim += Time.deltaTime;
            yield return null;
        }
        ChangeShader(1);
    }

    public virtual void Update()
    {
        if (Active)
        {
            // Only the height lags: the lerp rate is the RunSpeedToYSmooth value times deltaTime.
            // X and Z are copied exactly just below.
            float y = Mathf.Lerp(CharacterPivot.position.y, this.transform.position.y, Time.deltaTime * RunSpeedToYSmooth.Evaluate(CC.RunSpeed));
            Vector3 position = CharacterPivot.position;
            position.y = y;
            CharacterPivot.position = position;
            position = CharacterPivot.position;
            position.x = transform.position.x;
            CharacterPivot.position = position;
            position = CharacterPivot.position;
            position.z = transform.position.z;
            CharacterPivot.position = position;
            Vector3 eulerAngles = this.CharacterPivot.eulerAngles;
            eulerAngles.y = this.transform.eulerAngles.y;
            this.CharacterPivot.eulerAngles = eulerAngles;
            // Target tilt is the CharX target scaled by XAngleFactor and negated. A target of 20
            // with a factor of 0.5 gives -10 degrees, which is then eased toward at the curve's
            // rate.
            float targetAngleX = -Mathf.LerpAngle(0.0f, this.CharX_targetX, this.XAngleFactor);
            float angleX = Mathf.LerpAngle(this.CharacterPivot.eulerAngles.x, targetAngleX, Time.deltaTime * this.RunSpeedToXAngleSpeed.Evaluate(this.CC.RunSpeed));
            eulerAngles = this.CharacterPivot.eulerAngles;
            eulerAngles.x = angleX;
            this.CharacterPivot.eulerAngles = eulerAngles;
            if (this.StoredRunSpeed != this.CC.RunSpeed)
            {
                this.StoredRunSpeed = this.CC.RunSpeed;
                // Needs AnimTrg to hold a Run clip. The clip speed is 0.8 plus 0.2 times RunSpeed:
                // 1 gives 1.0, and 2 gives 1.2.
                this.AnimTrg["Run"].speed = 0.8f + this.CC.RunSpeed * 0.2f;
            }
            if (this.CC.ActiveBoostTime > 0 && !this.BoostMorfSwitch)
            {
                this.BoostMorfSwitch = true;
                StartCoroutine_Auto(Anim_MorfForm());
            }
            if (this.CC.ActiveBoostTime == 0 && this.BoostMorfSwitch)
            {
                this.BoostMorfSwitch = false;
                Anim_MorfCharacter();
            }
            // Caps vertical velocity to between -2 and 2.5 every frame while running.
            float velocityY = Mathf.Clamp(this.transform.rigidbody.velocity.y, -2f, 2.5f);
            Vector3 velocity = transform.rigidbody.velocity;
            velocity.y = velocityY;
            transform.rigidbody.velocity = velocity;
        }
        if (!Active)
        {
            Vector3 eulerAngles = this.CharacterPivot.eulerAngles;
            eulerAngles.x = 0f;
            CharacterPivot.eulerAngles = eulerAngles;
            // When idle, the pivot eases toward (0.2, 0, 1) scaled by the menu's SipeStatus at a
            // rate of one per second. Its height is then forced to this object's height.
            CharacterPivot.position = Vector3.Lerp(this.CharacterPivot.position, new Vector3(0.2f, 0.0f, 1f) * GameInfo.MainMenu.SipeStatus, Time.deltaTime * 1f);
            float y = this.transform.position.y;
            Vector3 position = this.CharacterPivot.position;
            position.y = y;
            CharacterPivot.position = position;
            if (idleShaderCheck && this.CharacterMat.shader != this.shader_Menu)
            {
                Debug.Log("Shader Checl detected wrong shader.");
                ChangeShader(2);
            }
        }
        UpdateShadow();
    }

    /// <summary>
    /// Eases ShadowAnim toward 0.41 inside the shadow caster's radius and toward 1 outside it, at a
    /// rate of 15. At 60 fps, one frame inside from 1 gives 1 + (0.41 - 1) × 0.25 ≈ 0.85. Values
    /// are written only strictly between 0.4 and 1, so after settling the materials keep the last
    /// value written.
    /// </summary>
    public virtual void UpdateShadow()
    {
        if (CanShadowCast)
        {
            if (ShadowCasterPos.x + ShadowCasterPos.y != 0f && (this.ShadowCasterPos - this.CharacterPivot.position).magnitude < this.ShadowCasterR)
                ShadowAnim = Mathf.Lerp(ShadowAnim, 0.41f, Time.deltaTime * 15f);
            else
                ShadowAnim = Mathf.Lerp(ShadowAnim, 1f, Time.deltaTime * 15f);

            // Outside a session, an extra pull toward 1 is added on top of the one above.
            if (!GameInfo.SessionInProgress)
                ShadowAnim = Mathf.Lerp(ShadowAnim, 1f, Time.deltaTime * 10f);
            if (ShadowAnim > 0.4f && ShadowAnim < 1f)
            {
                CharacterMat.SetFloat("_Shadow", ShadowAnim);
                MorfMat.SetFloat("_Shadow", ShadowAnim);
            }
        }
        if (CanHeatCast)
        {
            if (HeatCasterPos.x + HeatCasterPos.y != 0f && (this.HeatCasterPos - this.CharacterPivot.position).magnitude < this.HeatCasterR)
                HeatAnim = Mathf.Lerp(HeatAnim, HeatCasterPow, Time.deltaTime * 10f);
            else
                HeatAnim = Mathf.Lerp(HeatAnim, 0.0f, Time.deltaTime * 10f);

            if (!GameInfo.SessionInProgress)
                HeatAnim = Mathf.Lerp(HeatAnim, 0.0f, Time.deltaTime * 10f);
            // The morph material gets 40% of the heat: 0.5 becomes 0.2. A HeatCasterPow of 1 or
            // more produces values at or above 1, and those are not written.
            if (HeatAnim > 0.001f && HeatAnim < 1f)
            {
                CharacterMat.SetFloat("_HeatPow", HeatAnim);
                MorfMat.SetFloat("_HeatPow", HeatAnim * 0.4f);
            }
        }
    }

    public virtual void BlockAnimations()
    {
        CanPlayAnim = false;
    }

    /// <summary>
    /// Starts the slide particles while Slide plays. Jump stops and clears them at once. Any other
    /// clip only stops their emission, so particles already emitted can finish.
    /// </summary>
    public virtual void UpdateParticelse()
    {
        if (CanPlayAnim && AnimTrg)
        {
            if (AnimTrg.IsPlaying("Slide"))
            {
                if (!SlideDust.isPlaying)
                    SlideDust.Play();
                if (!SlideRocks.isPlaying)
                    SlideRocks.Play();
            }
            if (AnimTrg.IsPlaying("Jump"))
            {
                if (SlideDust.isPlaying)
                {
                    SlideDust.Stop();
                    SlideDust.Clear();
                }
                if (SlideRocks.isPlaying)
                {
                    SlideRocks.Stop();
                    SlideRocks.Clear();
                }
            }
            if (!AnimTrg.IsPlaying("Slide"))
            {
                if (SlideDust.isPlaying)
                    SlideDust.Stop();
                if (SlideRocks.isPlaying)
                    SlideRocks.Stop();
            }
        }
    }

    public virtual void UpdateCharX(float CharX)
    {
        CharX_wasUpdated = true;
        CharX_targetX = CharX;
    }

    public virtual void Anim_IdleSpawn()
    {
        AnimTrg.Play("IdleSpawn");
    }

    /// <summary>
    /// Plays the Spawn clip, starts the menu-to-run shader fade, and starts the effect on the
    /// object named Fx_CharSpwn.
    /// </summary>
    public virtual void Anim_Spawn()
    {
        AnimTrg.Play("Spawn");
        StartCoroutine_Auto(AnimateStartRun());
        StartCoroutine_Auto(((FxSpwn)GameObject.Find("Fx_CharSpwn").GetComponent(typeof(FxSpwn))).AnimateSpwn());
    }

    public virtual void Anim_Death()
    {
    }

    /// <summary>
    /// The shader fade-out runs as a coroutine while Run starts in the same frame.
    /// </summary>
    public virtual void Anim_Ressurect()
    {
        StartCoroutine_Auto(Anim_RessurectionOut());
        CanPlayAnim = true;
        Anim_Run();
    }

    /// <summary>
    /// Ignores CanPlayAnim. It picks the death clip by form: Dead_3 for human form, Dead_2 for the
    /// morph form.
    /// </summary>
    public virtual void Anim_BackCrush()
    {
        Sound.StopAllLoops();
        Sound.PlayCharacterHit();
        SlideRocks.Stop();
        if (AnimTrg == CharacterAnim)
            AnimTrg.CrossFadeQueued("Dead_3", 0.25f, QueueMode.PlayNow);
        if (AnimTrg == MorfAnim)
            AnimTrg.CrossFadeQueued("Dead_2", 0.25f, QueueMode.PlayNow);
    }

    public virtual void Anim_Crush()
    {
        Sound.StopAllLoops();
        Sound.PlayCharacterHit();
        SlideRocks.Stop();
        if (AnimTrg == CharacterAnim)
        {
            // Range(0, 10) returns an integer from 0 to 9. Values 6 to 9 give Dead_1 40% of the
            // time, and the rest give Dead_2.
            if (UnityEngine.Random.Range(0, 10) > 5)
                AnimTrg.CrossFadeQueued("Dead_1", 0.25f, QueueMode.PlayNow);
            else
                AnimTrg.CrossFadeQueued("Dead_2", 0.25f, QueueMode.PlayNow);
        }
        if (AnimTrg == MorfAnim)
            AnimTrg.CrossFadeQueued("Dead_1", 0.25f, QueueMode.PlayNow);
    }

    public virtual void Anim_Slip()
    {
        if (!CanPlayAnim)
            return;
        // Blends Slip in at full weight on top of the playing clips instead of replacing them.
        AnimTrg.Blend("Slip", 1f);
        Sound.PlayGolem();
    }

    public virtual void Anim_Run()
    {
        if (!CanPlayAnim)
            return;
        Sound.PlayFootsteps();
        AnimTrg.CrossFade("Run", 0.25f);
    }

    public virtual void Anim_Jump()
    {
        if (!CanPlayAnim)
            return;
        // Leaves a slide with a 0.25 s crossfade, and anything else with 0.1 s. The clip's speed
        // of 0.75 is set after the play call.
        if (AnimTrg.IsPlaying("Slide"))
            AnimTrg.CrossFadeQueued("Jump", 0.25f, QueueMode.PlayNow);
        else
            AnimTrg.CrossFadeQueued("Jump", 0.1f, QueueMode.PlayNow);
        Sound.StopFootsteps();
        AnimTrg["Jump"].speed = 0.75f;
    }

    public virtual void Anim_Land()
    {
        if (!CanPlayAnim)
            return;
        AnimTrg.CrossFade("Run", 0.15f);
        Sound.PlayFootsteps();
        // Landing bursts 3 dust particles and 5 rock particles.
        GroundDust.Emit(3);
        JumpRocks.Emit(5);
    }

    /// <summary>
    /// Returns how long the slide lasts, in seconds. If Slide is already playing, the clip restarts
    /// at 20% of its length and half the length is returned: for a 1.2 s clip, it starts at 0.24
    /// and returns 0.6. A fresh slide returns 0.9. When animations are blocked, it returns 0.
    /// </summary>
    public virtual float Anim_Slide()
    {
        float result;
        if (CanPlayAnim)
        {
            Sound.PlayCharacterSlide();
            if (AnimTrg.IsPlaying("Slide"))
            {
                AnimTrg.CrossFadeQueued("Slide", 0.5f, QueueMode.PlayNow);
                AnimTrg["Slide"].time = AnimTrg["Slide"].length * 0.2f;
                Sound.StopFootsteps();
                result = AnimTrg["Slide"].length * 0.5f;
            }
            else
            {
                AnimTrg.CrossFadeQueued("Slide", 0.1f, QueueMode.PlayNow);
                Sound.StopFootsteps();
                result = AnimTrg["Slide"].length * 0.75f;
            }
        }
        else
        {
            result = 0.0f;
        }
        return result;
    }
}
