/*
 * Builds the menu backdrop. IniMenuBackPlate creates an empty holder under this object,
 * instantiates two slide prefabs and one back plate from Resources, and places them at the top and
 * bottom edges of the menu camera's view. DestroyMenuBackPlate destroys that holder, and the
 * pieces parented to it go with it. It relies on MenuTrans, which only IniMenuBackPlate assigns.
 */
using System;

[Serializable]
public class Menu_BackPlateConfigSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] BackPlateSlide;
    private UnityEngine.Camera GuiCam;
    public float BackSlideScale;
    public float BackSlideMoveUp;
    public float BackSlideMoveDown;
    public UnityEngine.Transform BackPlate;
    public float BackPlateScale;
    private UnityEngine.Transform MenuTrans;
    public virtual void IniMenuBackPlate()
    {
        this.GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        UnityEngine.GameObject MenuObj = new UnityEngine.GameObject();
        this.MenuTrans = MenuObj.transform;
        this.MenuTrans.parent = this.transform;
        // The world position is set after parenting, so the holder sits at the world origin
        // whatever this object's position is.
        this.MenuTrans.position = UnityEngine.Vector3.zero;
        // The array is replaced on each call, so any slides assigned in the inspector are
        // discarded.
        this.BackPlateSlide = new UnityEngine.Transform[2];
        for (int i = 0; i < 2; i++)
        {
            this.BackPlateSlide[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate((UnityEngine.Transform)UnityEngine.Resources.Load("Menu/" + "BackPlate_Slide", typeof(UnityEngine.Transform)));
            // The slide has no parent yet, so these local values are world values when it is
            // reparented below. Unity keeps the world pose when assigning parent.
            this.BackPlateSlide[i].localPosition = UnityEngine.Vector3.zero;
            UnityEngine.Vector3 position = this.BackPlateSlide[i].localPosition;
            position.z = 1;
            this.BackPlateSlide[i].localPosition = position;
            UnityEngine.Vector3 angles = this.BackPlateSlide[i].localEulerAngles;
            angles.x = 270;
            this.BackPlateSlide[i].localEulerAngles = angles;
            UnityEngine.Vector3 scale = this.BackPlateSlide[i].localScale;
            scale.x = -1;
            this.BackPlateSlide[i].localScale = scale;
            this.BackPlateSlide[i].parent = this.MenuTrans;
            this.BackPlateSlide[i].name = "Menu BackSlide";
            // This multiplies every axis, so the mirrored x becomes -BackSlideScale. For example,
            // a prefab scale of (1,1,1) with a factor of 2 gives (-2,2,2).
            this.BackPlateSlide[i].localScale *= this.BackSlideScale;
        }
        UnityEngine.Vector3 lowerScale = this.BackPlateSlide[1].localScale;
        // Only the lower slide gets a negative z scale, which flips it to mirror the upper one.
        lowerScale.z = -1 * this.BackSlideScale;
        this.BackPlateSlide[1].localScale = lowerScale;
        // Viewport (0,0) is the bottom-left and (0,1) the top-left corner, both one unit in front
        // of the camera.
        this.BackPlateSlide[1].position = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0, 0, 1));
        this.BackPlateSlide[0].position = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0, 1, 1));
        // Translate defaults to local space, so these offsets follow each slide's rotated forward
        // axis rather than world z.
        this.BackPlateSlide[0].Translate(UnityEngine.Vector3.forward * this.BackSlideMoveUp);
        this.BackPlateSlide[1].Translate(UnityEngine.Vector3.forward * this.BackSlideMoveDown);
        this.BackPlate = (UnityEngine.Transform)UnityEngine.Object.Instantiate((UnityEngine.Transform)UnityEngine.Resources.Load("Menu/" + "BackPlate", typeof(UnityEngine.Transform)));
        this.BackPlate.localPosition = UnityEngine.Vector3.zero;
        this.BackPlate.parent = this.MenuTrans;
        this.BackPlate.name = "BackPlate";
        this.BackPlate.localEulerAngles = new UnityEngine.Vector3(90, 180, 0);
        this.BackPlate.localScale = new UnityEngine.Vector3(this.BackPlateScale, this.BackPlateScale, this.BackPlateScale);
        // The back plate sits at the top-left corner at depth 1.5, behind the slides at depth 1.
        this.BackPlate.position = this.GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0, 1, 1.5f));
    }
    public virtual void DestroyMenuBackPlate()
    {
        UnityEngine.Object.Destroy(this.MenuTrans.gameObject);
    }
} // class Menu_BackPlateConfigSc
