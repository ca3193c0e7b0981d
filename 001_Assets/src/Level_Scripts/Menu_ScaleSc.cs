/*
 * Fits a menu layout to the screen once at startup, using the camera on this object. It pins
 * anchor transforms to viewport corners and edges, then shrinks an upper and a lower group of
 * elements in fixed steps until pairs of marker points stop overlapping. It then scales a slider
 * element until two markers line up vertically and passes the slider's middle and height to three
 * materials and to the sub-menu's bounds. The steps in Start run in a fixed order because each one
 * reads positions that earlier steps moved.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Menu_ScaleSc : UnityEngine.MonoBehaviour
{
	
	public UnityEngine.Transform[] AnchorElements;
	
	public UnityEngine.Transform[] ScalePoints;
	
	public UnityEngine.Transform[] AnchorElements2;
	
	public UnityEngine.Transform[] AnchorElements3;

	public UnityEngine.Transform[] CharBtns;
	
	public UnityEngine.Material SliderMat;
	
	public UnityEngine.Material SliderMat2;
	
	public UnityEngine.Material SliderMat3;
	
	public UnityEngine.Transform SlideMiddlePoint;
	
	public Menu_SubMenuSc SlideMenu;
	
	private float LowerElDistance;

	private float UpperElDistance;

	private float SliderElDistence;

	private float BackPlateFix;
	
	public Menu_ScaleSc()
	{
	}
	
	public virtual void Start()
	{
		AnchorElements[1].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0, 0, 2));
		AnchorElements[2].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0, 0.8f));
		AnchorElements2[0].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 1f, 2));
		AnchorElements2[1].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0, 1f, 2));
		AnchorElements3[0].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0.5f, 0.14f, 1f));
		// Each distance is one marker's x in the other marker's local space: positive means it
		// still lies on the +x side, and the loops below shrink until it is 0 or less.
		LowerElDistance = ScalePoints[0].InverseTransformPoint(ScalePoints[1].position).x;
		UpperElDistance = ScalePoints[4].InverseTransformPoint(ScalePoints[3].position).x;
		// The upper group is shrunk first, then the lower group, each call recomputing its own
		// distance.
		while (UpperElDistance > 0f)
		{
			UpdateScale2();
		}
		while (LowerElDistance > 0f)
		{
			UpdateScale();
		}
		// After scaling, AnchorElements[0] and the slider anchor are moved vertically onto their
		// marker heights. The slider scaling below depends on that placement.
		float newY = ScalePoints[6].position.y;
		UnityEngine.Vector3 p0 = AnchorElements[0].position;
		p0.y = newY;
		AnchorElements[0].position = p0;
		newY = ScalePoints[5].position.y;
		UnityEngine.Vector3 p1 = AnchorElements3[0].position;
		p1.y = newY;
		AnchorElements3[0].position = p1;
		// UpdateSliderScale places SlideMiddlePoint, which UpdateSliderMat then reads, so this
		// order is needed.
		UpdateSliderScale();
		UpdateSliderMat();
		AnchorElements3[1].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0.9f));
		newY = ScalePoints[2].position.y - 0.05f;
		UnityEngine.Vector3 p2 = AnchorElements3[1].position;
		p2.y = newY;
		AnchorElements3[1].position = p2;
		float newX = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0f, 0.9f)).x;
		UnityEngine.Vector3 p3 = AnchorElements3[2].position;
		p3.x = newX;
		AnchorElements3[2].position = p3;
		newX = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0.975f, 0f, 0.9f)).x;
		UnityEngine.Vector3 p4 = AnchorElements3[3].position;
		p4.x = newX;
		AnchorElements3[3].position = p4;
		CharBtns[0].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0.5f, 2f));
		CharBtns[1].position = camera.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0.5f, 2f));
	}
	
	public virtual void UpdateSliderMat()
	{
		// The shaders get the negated middle y, shifted by 0.05 for two of the materials. Height
		// is the distance from the slider anchor down to the middle point, and the sub-menu bounds
		// receive (-middle y, height).
		SliderMat.SetFloat("_MiddlePos", -SlideMiddlePoint.position.y + 0.05f);
		SliderMat2.SetFloat("_MiddlePos", -SlideMiddlePoint.position.y);
		SliderMat3.SetFloat("_MiddlePos", -SlideMiddlePoint.position.y + 0.05f);
		float height = AnchorElements3[0].position.y - SlideMiddlePoint.position.y;
		SlideMenu.ArrayBounds = new UnityEngine.Vector2(-SlideMiddlePoint.position.y, height);
		SliderMat.SetFloat("_Higth", height + 0.1f);
		SliderMat2.SetFloat("_Higth", height * 0.85f);
		SliderMat3.SetFloat("_Higth", height * 0.9f);
	}
	
	public virtual void UpdateSliderScale()
	{
		SliderElDistence = ScalePoints[3].position.y - ScalePoints[2].position.y;
		// Scale changes by 0.05% per step until the two markers' heights differ by at most 0.01.
		// Going from scale 1 to 1.1 takes about 191 steps.
		while (UnityEngine.Mathf.Abs(SliderElDistence) > 0.01f)
		{
			float v = AnchorElements3[0].localScale.x;
			if (!(SliderElDistence <= 0))
			{
				v *= 1.0005f;
			}
			else
			{
				v *= 0.9995f;
			}
			AnchorElements3[0].localScale = new UnityEngine.Vector3(v, v, v);
			SliderElDistence = ScalePoints[3].position.y - ScalePoints[2].position.y;
		}
		// The middle point is set halfway in y between the slider anchor and ScalePoints[2].
		float middleY = (AnchorElements3[0].position.y + ScalePoints[2].position.y) * 0.5f;
		UnityEngine.Vector3 p0 = SlideMiddlePoint.position;
		p0.y = middleY;
		SlideMiddlePoint.position = p0;
	}
	
	public virtual void UpdateScale()
	{
		for (int i = 0; i < Extensions.get_length(AnchorElements); i++)
		{
			float v = AnchorElements[i].localScale.x;
			// Each call shrinks every lower-group element uniformly by 2.5%, then rereads the
			// marker distance that stops the loop in Start.
			v *= 0.975f;
			AnchorElements[i].localScale = new UnityEngine.Vector3(v, v, v);
		}
		BackPlateFix -= 0.0075f;
		LowerElDistance = ScalePoints[0].InverseTransformPoint(ScalePoints[1].position).x;
	}
	
	public virtual void UpdateScale2()
	{
		for (int i = 0; i < Extensions.get_length(AnchorElements2); i++)
		{
			float v = AnchorElements2[i].localScale.x;
			// The upper group shrinks by 5% per call, coarser steps than the lower group.
			v *= 0.95f;
			AnchorElements2[i].localScale = new UnityEngine.Vector3(v, v, v);
		}
		UpperElDistance = ScalePoints[4].InverseTransformPoint(ScalePoints[3].position).x;
	}
	
	public virtual void Main()
	{
	}
}
