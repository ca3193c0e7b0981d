/*
 * Localizes a UI Text, or failing that a TextMesh, on the same object once in Awake: the current
 * text is used as the key, then the localized string and the mapped font replace it.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class LocalTextWrap : MonoBehaviour
{
	bool isLocalCheck = false;
	
    UnityEngine.UI.Text textComponent;

    TextMesh textMeshComponent;
    void Awake()
	{
        textComponent = GetComponent<UnityEngine.UI.Text>();
        // UI Text takes priority; the TextMesh is only looked up when no Text exists.
        if(textComponent == null)
        {
            textMeshComponent = GetComponent<TextMesh>();
            if (textMeshComponent == null)
                Debug.LogError("LocalTextWrap: Can't find Text or TextMesh Component");
        }
		CheckForLocals ();
	}
    
	void CheckForLocals()
	{
        if (!isLocalCheck) {
			isLocalCheck = true;
			
			if (LocalizationController.Instance != null) {
                if(textComponent != null)
                {
                    string str = LocalizationController.Instance.GetStr(textComponent.text);
                    textComponent.font = LocalizationController.Instance.GetLocalFont(textComponent.font);
                    textComponent.text = str;
                }
                else
                {
                    string str = LocalizationController.Instance.GetStr(textMeshComponent.text);
                    textMeshComponent.font = LocalizationController.Instance.GetLocalFont(textMeshComponent.font);
                    textMeshComponent.text = str;
                    // The TextMesh renderer keeps its own material, so its texture is pointed at
                    // the new font's texture to draw the swapped glyphs.
                    textMeshComponent.renderer.material.mainTexture = textMeshComponent.font.material.mainTexture;
                }
                
            }
        }
	}
}
