/*
 * Drives the in-game HUD of a Unity scene: ActivateGameGui looks up scene objects by name, pins
 * the GUI parts to viewport corners and builds the boost icon set, and DeactivateGameGui hides it
 * again and destroys that set. While active, Update refreshes the score, souls and boost meter
 * only when their values change, and eases the boost-ready glow, morph button, objective popup and
 * distance meter toward shown or hidden with Time.deltaTime lerps. A cached copy of each displayed
 * value is compared with the live value so text meshes are rewritten only on change. Objective
 * completions are announced by a coroutine that holds a lock, so only one popup runs at a time and
 * later completions wait for a retry.
 */
using System;
using UnityEngine;

[Serializable]
public class Core_GuiControlSc : MonoBehaviour
{
    public bool BoostActive;
    private float BoostAnim;
    private int CurrentScoreDisp;
    private int CurrentSoulsDisp;
    private TextMesh ScoreDispMeshDisp;
    private TextMesh SoulsDispMeshDisp;
    private float CurrentBoostMetr;
    private Transform BoostIndiT;
    private Renderer BoostactiveT;
    private Core_CharacterControllerSc CC;
    private Core_SesStatControlSc SC;
    private Core_BoostDataSc BD;
    private Core_ObjectiveTrackerSc OT;
    public Menu_GuiRessurectSc resG;
    public SkipOrHellInCode skipPlane;
    public Core_TutorialControlSc tut;
    private Renderer D_Shield;
    private float ShieldSwitch;
    private Renderer D_Run;
    private float RunSwitch;
    private Renderer D_Magnet;
    private float MagnetSwitch;
    /// <summary>
    /// Prefab templates for the boost icon row, indexed by the number of active boost powers minus
    /// one, so slot 0 holds the one-icon layout.
    /// </summary>
    public Transform[] BoostIconsFormat;
    public Transform BoostRoot;
    public Transform[] GuiParts;
    public ParticleSystem boostParticle;
    private bool Active;
    private bool[] CountedObjectives;
    /// <summary>
    /// Round-robin cursor over the three objectives; UpdateObjectiveTracker checks one objective
    /// per frame and cycles 0, 1, 2.
    /// </summary>
    private int callCicle;
    private Material od_backplateMat;
    private Material od_avatar;
    private TextMesh od_headerText;
    private TextMesh od_dicrText;
    public GameObject od_root;
    public float od_blendAnim;
    public bool od_animActive;
    private bool od_functionLock;
    private float mb_anim;
    private Menu_BtnSc mb_sc;
    private Material mb_mat;
    private Renderer mb_ren;
    private Renderer mg_ren;
    private Material mg_mat;
    private TextMesh DistanceText;
    private TextMesh GemText;
    private Transform GemPlane;
    public bool dm_Active;
    private float dm_posA;
    private float dm_pos;
    /// <summary>
    /// Distances in metres at which the distance meter pops up; past the end of this array,
    /// checkpoints continue every 1000 m.
    /// </summary>
    public int[] dm_Checkpoints;
    private int db_CurrentCheckpint;
    private bool db_Accent;
    private int db_displayValue;
    private float db_AccentValue;
    private Vector3 db_textScale;
    public int testsa;
    /// <summary>
    /// Score backplate meshes chosen by digit count in UpdateScoreDisplay.
    /// </summary>
    public Mesh[] ScoreDisplayEl;
    public MeshFilter ScoreDisplayMF;
    private int ScoreDisplayCurrent;

    public virtual void ActivateGameGui()
    {
        BoostactiveT = GameObject.Find("GuiPart_Boostactive").renderer;
        BoostIndiT = GameObject.Find("GuiPart_BoostIndicator").transform;
        Camera camera = GameObject.Find("GuiCamera").camera;
        BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        DistanceText = (TextMesh) GuiParts[5].FindChild("DistanceText").GetComponent(typeof(TextMesh));
        GemText = (TextMesh) GuiParts[5].FindChild("GemText").GetComponent(typeof(TextMesh));
        GemPlane = GuiParts[5].FindChild("GemPlane");
        resG = (Menu_GuiRessurectSc) transform.FindChild("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
        db_textScale = DistanceText.transform.localScale;
        camera.enabled = true;
        db_CurrentCheckpint = 0;
        // Each GUI part is placed at a viewport corner or edge of the GUI camera so the layout
        // follows the screen aspect; the third component is the distance from the camera.
        GuiParts[0].position = camera.ViewportToWorldPoint(new Vector3(0, 1, 1));
        GuiParts[0].position = GuiParts[0].position + new Vector3(-0.001f, 0, 0);
        GuiParts[1].position = camera.ViewportToWorldPoint(new Vector3(1, 0, 1));
        GuiParts[2].position = camera.ViewportToWorldPoint(new Vector3(1, 1, 1));
        GuiParts[3].position = camera.ViewportToWorldPoint(new Vector3(1, 0, 0.5f));
        GuiParts[4].position = camera.ViewportToWorldPoint(new Vector3(0, 0, 0.5f));
        GuiParts[5].position = camera.ViewportToWorldPoint(new Vector3(0.5f, 1, 0.4f));
        GuiParts[5].localPosition = GuiParts[5].localPosition + new Vector3(0, 0, -0.2f);
        skipPlane.transform.position = camera.ViewportToWorldPoint(new Vector3(0.5f, 1, 0.4f));
        skipPlane.transform.localPosition = skipPlane.transform.localPosition + new Vector3(0, 0, -0.2f);
        // dm_pos is read after the -0.2 shift, so UpdateDistanceMeter's dm_pos + 0.2 * dm_posA
        // puts the meter back at its viewport position when fully shown and 0.2 behind it when
        // hidden.
        dm_pos = GuiParts[5].localPosition.z;
        ScoreDispMeshDisp = (TextMesh) GameObject.Find("ScoreText").GetComponent(typeof(TextMesh));
        SoulsDispMeshDisp = (TextMesh) GameObject.Find("SoulsText").GetComponent(typeof(TextMesh));
        GameInfo.Coin_CoinAnimTrg = camera.WorldToViewportPoint(GameObject.Find("CoinAnimTrg").transform.position);
        GameInfo.Coin_CoinAnimTrg.z = 1;
        CC = GameInfo.PlayerSc;
        SC = (Core_SesStatControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
        D_Shield = GameObject.Find("Gui_ShieldIcon").renderer;
        D_Run = GameObject.Find("Gui_RunIcon").renderer;
        D_Magnet = GameObject.Find("Gui_MagnetIcon").renderer;
        // -1 never matches a real score or soul count, which forces the first Update to write both
        // texts.
        CurrentScoreDisp = -1;
        CurrentSoulsDisp = -1;
        int boostCount = default(int);
        // Counts the non-None powers in the first four boost slots; the count picks which icon
        // layout template to instantiate.
        for (int index = 0; index < 4; index++)
        {
            if (CC.ActiveBoostPowers[index] != BoostPower.None)
            {
                boostCount += 1;
            }
        }
        if (boostCount > 0)
        {
            Transform boostIcons = (Transform) Instantiate(BoostIconsFormat[boostCount - 1]);
            boostIcons.parent = BoostRoot;
            boostIcons.localPosition = Vector3.zero;
            boostIcons.localEulerAngles = new Vector3(90, 180, 0);
            // Icons BoostIcon_1 to BoostIcon_n are filled from the first n boost slots;
            // BoostRoot.GetChild(0) is the freshly instantiated set, which holds because
            // DeactivateGameGui destroys the previous one.
            for (int index = 0; index < boostCount; index++)
            {
                Transform icon = BoostRoot.GetChild(0).FindChild("BoostIcon_" + (index + 1));
                string textureName = BD.BoostData[BD.SearchBoostData(CC.ActiveBoostPowers[index])].BoostTexture;
                Texture2D iconTexture = (Texture2D) Resources.Load("Menu/BoostIcons/" + textureName);
                icon.renderer.material.SetTexture("_Main", iconTexture);
            }
        }
        // Seeds each flag with the objective's current status, so objectives already complete when
        // the GUI opens are never announced again.
        if (CountedObjectives == null)
        {
            CountedObjectives = new bool[3];
        }
        if (OT.GetObjectiveStatus(0))
        {
            CountedObjectives[0] = true;
        }
        else
        {
            CountedObjectives[0] = false;
        }
        if (OT.GetObjectiveStatus(1))
        {
            CountedObjectives[1] = true;
        }
        else
        {
            CountedObjectives[1] = false;
        }
        if (OT.GetObjectiveStatus(2))
        {
            CountedObjectives[2] = true;
        }
        else
        {
            CountedObjectives[2] = false;
        }
        Active = true;
        if (GuiParts[6])
        {
            od_backplateMat = GuiParts[6].FindChild("Plane").renderer.material;
            od_avatar = GuiParts[6].FindChild("AvatarDisplay").renderer.material;
            od_headerText = (TextMesh) GuiParts[6].FindChild("CompletedText").GetComponent(typeof(TextMesh));
            od_dicrText = (TextMesh) GuiParts[6].FindChild("Objective Text").GetComponent(typeof(TextMesh));
            od_root = GuiParts[6].gameObject;
            // Render queue 2999 draws the popup backplate at the end of the geometry range, just
            // before the transparent queue where its text is drawn.
            od_backplateMat.renderQueue = 2999;
            Core_CharacteReaderSc charReader = (Core_CharacteReaderSc) GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
            od_avatar.SetTexture("_Main", charReader.GetCharTexture(charReader.ActiveChar));
        }
        else
        {
            Debug.LogError("GuiControl has no ObjectiveDisplay refrenced");
        }
        Transform morphBtn = this.transform.FindChild("GuiPart_PauseBtn").FindChild("MorphBtn").transform;
        Transform glow = this.transform.FindChild("GuiPart_BoostFrontPlate").FindChild("GameGuiGlow").transform;
        mb_sc = (Menu_BtnSc) morphBtn.GetComponent(typeof(Menu_BtnSc));
        mb_mat = morphBtn.renderer.material;
        mb_ren = morphBtn.renderer;
        mg_ren = glow.renderer;
        mg_mat = glow.renderer.material;
    }

    public virtual void DeactivateGameGui()
    {
        Active = false;
        Camera camera = GameObject.Find("GuiCamera").camera;
        camera.enabled = false;
        skipPlane.Restart();
        // Resets the popup fade so a popup left mid-animation does not reappear when the GUI is
        // activated again.
        od_blendAnim = 0;
        ((Menu_GuiRessurectSc) GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc))).DeactivateGui();
        // Destroys the instantiated boost icon set so the next ActivateGameGui finds only its own
        // new set under BoostRoot.
        if (BoostRoot.GetChildCount() > 0)
        {
            Destroy(BoostRoot.GetChild(0).gameObject);
        }
    }

    public virtual void UpdateObjectiveTracker()
    {
        // The objective is marked counted only when DisplayObjectiveComplition actually started a
        // popup; if another popup holds the lock, the flag stays false and the same objective is
        // retried three frames later.
        if (!CountedObjectives[callCicle] && OT.GetObjectiveStatus(callCicle) && DisplayObjectiveComplition(callCicle))
        {
            CountedObjectives[callCicle] = true;
        }
        callCicle += 1;
        if (callCicle == 3)
        {
            callCicle = 0;
        }
        // Fades the popup in at rate 2 and out at the faster rate 3; the lerp only approaches its
        // target, so the ends are treated as done below.
        if (od_animActive)
        {
            od_blendAnim = Mathf.Lerp(od_blendAnim, 1, Time.deltaTime * 2);
        }
        else
        {
            od_blendAnim = Mathf.Lerp(od_blendAnim, 0, Time.deltaTime * 3);
        }
        // Materials and text alphas are written only while the fade is between its ends, so a
        // fully shown or hidden popup costs no per-frame material updates.
        if (!(od_blendAnim <= 0.0001f) && !(od_blendAnim >= 0.9999f))
        {
            od_backplateMat.SetFloat("_Blend", od_blendAnim);
            od_avatar.SetFloat("_Blend", od_blendAnim);
            Color headerColor = od_headerText.color;
            headerColor.a = od_blendAnim;
            od_headerText.color = headerColor;
            Color descriptionColor = od_dicrText.color;
            descriptionColor.a = od_blendAnim;
            od_dicrText.color = descriptionColor;
        }
        // The popup object is switched off once the fade drops below 0.005 and back on once it
        // rises above it, so hidden popups are not rendered.
        if (od_root.active && !(od_blendAnim >= 0.005f))
        {
            od_root.SetActive(false);
        }
        if (!od_root.active && !(od_blendAnim <= 0.005f))
        {
            od_root.SetActive(true);
        }
    }

    /// <summary>
    /// Returns false without starting anything when a popup is already running; otherwise starts
    /// the display coroutine and returns true.
    /// </summary>
    public virtual bool DisplayObjectiveComplition(int index)
    {
        int result;
        if (od_functionLock)
        {
            result = 0;
        }
        else
        {
            StartCoroutine_Auto(DisplayObjectiveComplitionloop(index));
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Greedy word wrap: words are appended with a leading space until the line would exceed
    /// lineLength, then the line is flushed with a newline; for example "aa bb cc" with lineLength
    /// 5 gives "aa bb\ncc".
    /// </summary>
    public virtual string ResolveTextSize(string input, int lineLength)
    {
        string[] words = input.Split(new char[] {' '});
        string text = string.Empty;
        string line = string.Empty;
        for (int index = 0, count = words.Length; index < count; index++)
        {
            string candidate = string.Empty + (line + " ") + words[index];
            if (candidate.Length > lineLength)
            {
                // A new line starts with the bare word, so only the very first line carries the
                // leading space that the final Substring strips.
                text = string.Empty + text + (line + "\n");
                line = words[index];
            }
            else
            {
                line = candidate;
            }
        }
        text = string.Empty + text + line;
        // Drops the first character, which is either the leading space of the first line or, when
        // the first word alone is longer than lineLength, the empty first line's newline.
        return text.Substring(1, text.Length - 1);
    }

    /// <summary>
    /// Same greedy wrap as ResolveTextSize, but it stops once maxline line breaks have been
    /// written.
    /// </summary>
    public virtual string ResolveTextSizeWithMax(string input, int lineLength, int maxline)
    {
        string[] words = input.Split(new char[] {' '});
        string text = string.Empty;
        string line = string.Empty;
        int lineCount = 0;
        for (int index = 0, count = words.Length; index < count; index++)
        {
            // The limit is checked before each word, so the break only happens when another word
            // remains; it then discards the unfinished line, leaving text ending in a newline.
            if (lineCount >= maxline)
            {
                line = string.Empty;
                break;
            }
            string candidate = string.Empty + (line + " ") + words[index];
            if (candidate.Length > lineLength)
            {
                text = string.Empty + text + (line + "\n");
                line = words[index];
                lineCount += 1;
            }
            else
            {
                line = candidate;
            }
        }
        text = string.Empty + text + line;
        return text.Substring(1, text.Length - 1);
    }

    /// <summary>
    /// Shows the completed objective's message wrapped to 20 characters and two lines, holds the
    /// fade-in target for 3.5 s, fades out, then keeps the lock for another second so the next
    /// popup starts after the fade has mostly finished.
    /// </summary>
    public virtual System.Collections.IEnumerator DisplayObjectiveComplitionloop(int index)
    {
        if (!od_functionLock)
        {
            od_functionLock = true;
            MainTask mainTask = OT.GetCurrentObjective(index);
            od_dicrText.text = ResolveTextSizeWithMax(mainTask.GetMainMessageOnly(), 20, 2);
            od_animActive = true;
            yield return new WaitForSeconds(3.5f);
            od_animActive = false;
            yield return new WaitForSeconds(1);
            od_functionLock = false;
            yield break;
        }
        else
        {
            yield break;
        }
    }

    public virtual void UpdateMorphBtn()
    {
        // The button fades in only while the boost meter is exactly full, no boost is running and
        // the player is alive; it fades out twice as fast as it fades in.
        if (CC.Boost == 100 && !(CC.ActiveBoostTime >= 0.0001f) && !CC.Dead)
        {
            mb_anim = Mathf.Lerp(mb_anim, 1, Time.deltaTime * 3);
        }
        else
        {
            mb_anim = Mathf.Lerp(mb_anim, 0, Time.deltaTime * 6);
        }
        // The button script is enabled above 0.3 of the fade and its renderers above 0.01, so the
        // button becomes visible before it can be used.
        if (mb_anim > 0.3f && !mb_sc.enabled)
        {
            mb_sc.enabled = true;
        }
        else
        {
            if (mb_anim < 0.3f && mb_sc.enabled)
            {
                mb_sc.enabled = false;
            }
        }
        if (mb_anim > 0.01f && !mb_ren.enabled)
        {
            mb_ren.enabled = true;
            mg_ren.enabled = true;
        }
        else
        {
            if (mb_anim < 0.01f && mb_ren.enabled)
            {
                mb_ren.enabled = false;
                mg_ren.enabled = false;
            }
        }
        // mb_sc.Active is consumed here: once the fade passes 0.2, the flag is cleared and the
        // boost starts, which makes ActiveBoostTime positive and fades the button out.
        if (mb_anim > 0.2f && mb_sc.Active)
        {
            mb_sc.Active = false;
            CC.ActivateBoost();
        }
        if (!(mb_anim <= 0.01f) && !(mb_anim >= 1))
        {
            mb_mat.SetFloat("_Blend", mb_anim);
            // The glow blends 1.5 times faster than the button, so it reaches full strength at two
            // thirds of the fade.
            mg_mat.SetFloat("_Blend", mb_anim * 1.50f);
        }
    }

    public virtual void UpdateDistanceMeter()
    {
        int distance = default(int);
        int checkpoint = default(int);
        distance = Mathf.FloorToInt(SC.Distance.GetValue());
        // Checkpoints past the configured list are generated: with three entries, index 3 gives
        // 1000 m and index 4 gives 2000 m.
        if (dm_Checkpoints.Length > db_CurrentCheckpint)
        {
            checkpoint = dm_Checkpoints[db_CurrentCheckpint];
        }
        else
        {
            checkpoint = 1000 * (db_CurrentCheckpint + 1 - dm_Checkpoints.Length);
        }
        // The meter shows from 12 m before a checkpoint; the displayed value follows the distance
        // until it reaches the checkpoint and then stays there. With a 500 m checkpoint the meter
        // appears at 489 m, counts to 500 and holds.
        if (distance + 12 > checkpoint)
        {
            dm_Active = true;
            DistanceText.active = true;
            GemText.active = false;
            GemPlane.active = false;
            if (distance <= checkpoint)
            {
                db_displayValue = distance;
            }
        }
        else
        {
            // Between checkpoints the same panel shows the gem count while the resurrect window is
            // open, and slides away otherwise.
            if (resG.MenuActive)
            {
                dm_Active = true;
                DistanceText.active = false;
                GemText.active = true;
                GemPlane.active = true;
                GemText.text = SC.Cur_Gems.ToString();
            }
            else
            {
                dm_Active = false;
            }
        }
        testsa = checkpoint;
        // Reaching a checkpoint starts one scale pulse; db_Accent keeps it from restarting each
        // frame until the next checkpoint.
        if (!db_Accent && distance >= checkpoint)
        {
            db_Accent = true;
            db_AccentValue = 1;
        }
        // The cursor moves on only once the distance is more than 5 m past the checkpoint, so with
        // 500 m the held 500 stays visible until 506 m.
        if (distance - 5 > checkpoint)
        {
            db_CurrentCheckpint += 1;
            db_Accent = false;
        }
        if (!(db_AccentValue <= 0.01f))
        {
            db_AccentValue = Mathf.Lerp(db_AccentValue, 0, Time.deltaTime * 2);
            // The text grows by up to 0.02 on each axis at the start of the pulse and shrinks back
            // to its original scale as db_AccentValue decays.
            DistanceText.transform.localScale = db_textScale + 0.02f * new Vector3(db_AccentValue, db_AccentValue, db_AccentValue);
        }
        if (dm_Active)
        {
            dm_posA = Mathf.Lerp(dm_posA, 1, Time.deltaTime * 2);
        }
        else
        {
            dm_posA = Mathf.Lerp(dm_posA, 0, Time.deltaTime * 2);
        }
        if (!(dm_posA <= 0.0001f) && !(dm_posA >= 0.9999f))
        {
            Vector3 meterPosition = GuiParts[5].localPosition;
            meterPosition.z = dm_pos + 0.2f * dm_posA;
            GuiParts[5].localPosition = meterPosition;
        }
        // The text is left alone while the meter is fully hidden.
        if (!(dm_posA <= 0.0001f))
        {
            DistanceText.text = string.Empty + db_displayValue + "m";
        }
    }

    /// <summary>
    /// Picks the backplate mesh from the score's digit count: up to 6 digits use mesh 0, 7 to 9
    /// digits use meshes 1 to 3, and longer strings keep the default index 0; the mesh is swapped
    /// only when the index changes.
    /// </summary>
    public virtual void UpdateScoreDisplay(int length)
    {
        int meshIndex = default(int);
        if (length <= 6)
        {
            meshIndex = 0;
        }
        if (length == 7)
        {
            meshIndex = 1;
        }
        if (length == 8)
        {
            meshIndex = 2;
        }
        if (length == 9)
        {
            meshIndex = 3;
        }
        if (ScoreDisplayCurrent != meshIndex)
        {
            ScoreDisplayCurrent = meshIndex;
            ScoreDisplayMF.mesh = ScoreDisplayEl[meshIndex];
        }
    }

    public virtual void Update()
    {
        // The distance meter runs whenever ActivateGameGui has looked up its text, even after
        // DeactivateGameGui clears Active.
        if (DistanceText)
        {
            UpdateDistanceMeter();
        }
        if (Active)
        {
            UpdateObjectiveTracker();
            UpdateMorphBtn();
            string scoreText;
            if (CurrentScoreDisp != SC.ScoreSum.GetValue())
            {
                CurrentScoreDisp = SC.ScoreSum.GetValue();
                scoreText = SC.ScoreSum.ToString();
                ScoreDispMeshDisp.text = scoreText;
                UpdateScoreDisplay(scoreText.Length);
            }
            if ((IntEnc) CurrentSoulsDisp != SC.Souls)
            {
                CurrentSoulsDisp = SC.Souls.GetValue();
                SoulsDispMeshDisp.text = SC.Souls.ToString();
            }
            if (CurrentBoostMetr != CC.Boost)
            {
                CurrentBoostMetr = CC.Boost;
                Vector3 indicatorScale = BoostIndiT.localScale;
                // Boost is on a 0 to 100 scale; the bar's z scale maps it linearly to 0 to 1.225,
                // so a boost of 50 gives about 0.6125.
                indicatorScale.z = Mathf.Lerp(0, 1.225f, CC.Boost * 0.01f);
                BoostIndiT.localScale = indicatorScale;
            }
            // BoostActive means the meter is full, using 99.9999 so a value that reaches 100 with
            // rounding error still counts.
            if (!(CC.Boost <= 99.9999f))
            {
                BoostActive = true;
            }
            else
            {
                BoostActive = false;
            }
            if (!(CC.ActiveBoostTime <= 0))
            {
                boostParticle.emissionRate = 10;
                Vector3 particlePosition = boostParticle.transform.localPosition;
                // While a boost runs, the particle emitter moves along the bar from 0.561 at empty
                // to 0.166 at full, plus a 0.005 offset, following the draining meter.
                particlePosition.z = Mathf.Lerp(0.5609894f, 0.1655731f, CC.Boost * 0.01f) + 0.005f;
                boostParticle.transform.localPosition = particlePosition;
            }
            else
            {
                boostParticle.emissionRate = 0;
            }
            // The ready glow eases in at rate 1.5 and snaps to 1 above 0.95 so the fade ends
            // instead of approaching forever.
            if (BoostAnim != 1 && BoostActive)
            {
                if (!BoostactiveT.enabled)
                {
                    BoostactiveT.enabled = true;
                }
                BoostAnim = Mathf.Lerp(BoostAnim, 1, Time.deltaTime * 1.50f);
                if (!(BoostAnim <= 0.95f))
                {
                    BoostAnim = 1;
                }
                BoostactiveT.material.SetFloat("_Blend", BoostAnim);
            }
            // The fade-out snaps to 0 below 0.05 and disables the renderer so a hidden glow is not
            // drawn.
            if (BoostAnim != 0 && !BoostActive)
            {
                BoostAnim = Mathf.Lerp(BoostAnim, 0, Time.deltaTime * 1.50f);
                BoostactiveT.material.SetFloat("_Blend", BoostAnim);
                if (!(BoostAnim >= 0.05f))
                {
                    BoostAnim = 0;
                    BoostactiveT.enabled = false;
                }
            }
            // The shield icon is solid at a Boost_Shield of 2 or more, hidden at 0, and blinks for
            // values strictly between 0 and 2.
            if (!D_Shield.renderer.enabled && !(CC.Boost_Shield < 2))
            {
                D_Shield.renderer.enabled = true;
            }
            else
            {
                if (D_Shield.renderer.enabled && CC.Boost_Shield == 0)
                {
                    D_Shield.renderer.enabled = false;
                }
                else
                {
                    if (!(CC.Boost_Shield <= 0) && !(CC.Boost_Shield >= 2))
                    {
                        // The blink timer counts down from 0.1 while shown and up from -0.1 while
                        // hidden; each sign change flips the icon, giving about 0.1 s on and 0.1 s
                        // off.
                        if (!(ShieldSwitch <= 0))
                        {
                            ShieldSwitch -= Time.deltaTime;
                            if (!(ShieldSwitch >= 0))
                            {
                                ShieldSwitch = -0.1f;
                                D_Shield.enabled = false;
                            }
                        }
                        else
                        {
                            ShieldSwitch += Time.deltaTime;
                            if (!(ShieldSwitch <= 0))
                            {
                                ShieldSwitch = 0.1f;
                                D_Shield.enabled = true;
                            }
                        }
                    }
                }
            }
            // Same solid, hidden and blink rules as the shield, driven by Boost_Magnet and
            // MagnetSwitch.
            if (!D_Magnet.renderer.enabled && !(CC.Boost_Magnet < 2))
            {
                D_Magnet.renderer.enabled = true;
            }
            else
            {
                if (D_Magnet.renderer.enabled && CC.Boost_Magnet == 0)
                {
                    D_Magnet.renderer.enabled = false;
                }
                else
                {
                    if (!(CC.Boost_Magnet <= 0) && !(CC.Boost_Magnet >= 2))
                    {
                        if (!(MagnetSwitch <= 0))
                        {
                            MagnetSwitch -= Time.deltaTime;
                            if (!(MagnetSwitch >= 0))
                            {
                                MagnetSwitch = -0.1f;
                                D_Magnet.enabled = false;
                            }
                        }
                        else
                        {
                            MagnetSwitch += Time.deltaTime;
                            if (!(MagnetSwitch <= 0))
                            {
                                MagnetSwitch = 0.1f;
                                D_Magnet.enabled = true;
                            }
                        }
                    }
                }
            }
            // Same solid, hidden and blink rules as the shield, driven by Boost_InviRun and
            // RunSwitch.
            if (!D_Run.renderer.enabled && !(CC.Boost_InviRun < 2))
            {
                D_Run.renderer.enabled = true;
            }
            else
            {
                if (D_Run.renderer.enabled && CC.Boost_InviRun == 0)
                {
                    D_Run.renderer.enabled = false;
                }
                else
                {
                    if (!(CC.Boost_InviRun <= 0) && !(CC.Boost_InviRun >= 2))
                    {
                        if (!(RunSwitch <= 0))
                        {
                            RunSwitch -= Time.deltaTime;
                            if (!(RunSwitch >= 0))
                            {
                                RunSwitch = -0.1f;
                                D_Run.enabled = false;
                            }
                        }
                        else
                        {
                            RunSwitch += Time.deltaTime;
                            if (!(RunSwitch <= 0))
                            {
                                RunSwitch = 0.1f;
                                D_Run.enabled = true;
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
