/*
 * Loads the character roster from the "CharacterManifest" resource prefab at start and marks which
 * entries the player owns, using PlayerPrefs keys or the Free flag. It spawns the chosen
 * character's meshes under the "CharacterPivot" object and hands their transforms, animations,
 * materials and renderers to the Core_CharacterSubSc found on "CharacterSubController". Start must
 * run before LoadCharacter, because it fills CharacterData and the CharSubControler reference.
 * ChengeCharacter steps the index with wraparound and swaps meshes between the sub controller's
 * out and in animations, waiting on its CharChangeLock for each.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Core_CharacteReaderSc : MonoBehaviour
{
    private Core_CharacterSubSc CharSubControler;
    public Menu_MainSc MenuM;
    private string[] CharactersStrings;
    /// <summary>
    /// Roster in manifest order; ActiveChar, the PlayerPrefs "lastCharacter" value and the shared
    /// name lists all index into it.
    /// </summary>
    public Character[] CharacterData;
    public int ActiveChar;
    /// <summary>
    /// True while ChengeCharacter is running, so a call made during a change does nothing.
    /// </summary>
    private bool Lock;

    public virtual void Start()
    {
        CharSubControler = (Core_CharacterSubSc)GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
        LoadCharacterDatabase();
        LoadPlayerCharacters();
    }

    /// <summary>
    /// Loads "Characters/Avatars/" plus the entry's AvatarTexture from Resources; if nothing loads,
    /// it logs the index and returns null. The index is not range checked.
    /// </summary>
    public virtual Texture2D GetCharTexture(int index)
    {
        string texture = CharacterData[index].AvatarTexture;
        Texture2D result;
        Texture2D avatar = (Texture2D)UnityEngine.Resources.Load(RuntimeServices.op_Addition("Characters/Avatars/", texture), typeof(Texture2D));
        if ((bool)avatar)
            result = avatar;
        else
        {
            Debug.LogError(RuntimeServices.op_Addition("Character avatar texture not found! index:", index));
            result = null;
        }

        return result;
    }

    public virtual void LoadPlayerCharacters()
    {
        // An entry counts as bought if "Char_"+Name or "Char_"+IOSName is stored as 1, or if it is
        // Free. Bought is never set back to false here.
        for (int i = 0; i < Extensions.get_length(CharacterData); i++)
            if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Char_", CharacterData[i].Name)) == 1 || PlayerPrefs.GetInt(RuntimeServices.op_Addition("Char_", CharacterData[i].IOSName)) == 1 || CharacterData[i].Free)
                CharacterData[i].Bought = true;
    }

    public virtual void LoadCharacterDatabase()
    {

// The manifest prefab is instantiated as a child of this object and renamed, so its data stays in
// the scene alongside this object.
GameObject Loader = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CharacterManifest"));
Loader.transform.parent = transform;
Loader.transform.name = "Loaded Character Data";


        Character[] gameCharacters = ((CharacterManifestSc)Loader.GetComponent(typeof(CharacterManifestSc))).GameCharacters;
        
        CharacterData = new Character[gameCharacters.Length];

        for (int i = 0; i < gameCharacters.Length; i+=1)
            CharacterData[i] = gameCharacters[i];

        string[] characterNames = new string[Extensions.get_length(CharacterData)];

        for (int j = 0; j < Extensions.get_length(characterNames); j++)
            characterNames[j] = CharacterData[j].Name;

        // Both static name tables get the same array, so a name's position matches its
        // CharacterData index.
        SubTaskAnimal.valueToStr = characterNames;
        SubTaskCharacter.valueToStr = characterNames;
    }

    public virtual void LoadCharacter(int CharNo)
    {
        // Out-of-range numbers are clamped before use and before saving: with 5 characters, 7
        // becomes 4 and -1 becomes 0.
        CharNo = Mathf.Clamp(CharNo, 0, CharacterData.Length - 1);
        ActiveChar = CharNo;
        // The pivot is looked up again on every load rather than cached.
        CharSubControler.CharacterPivot = GameObject.Find("CharacterPivot").transform;
        PlayerPrefs.SetInt("lastCharacter", CharNo);
        Transform mainMesh = (Transform)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(RuntimeServices.op_Addition("Characters/", CharacterData[CharNo].MainMesh), typeof(Transform)), transform.position, transform.rotation);
        mainMesh.name = CharacterData[CharNo].MainMesh;
        mainMesh.parent = CharSubControler.CharacterPivot;
        mainMesh.localPosition = Vector3.zero;
        CharSubControler.CharacterMesh = mainMesh;
        // Each character prefab must have its model as child 0, carrying an Animation and a child
        // named "Renderer".
        CharSubControler.CharacterAnim = mainMesh.GetChild(0).animation;
        CharSubControler.CharacterMat = mainMesh.GetChild(0).FindChild("Renderer").GetComponent<Renderer>().material;
        CharSubControler.CharacterRen = mainMesh.GetChild(0).FindChild("Renderer").renderer;
        // The morph object is named with the "Characters/" prefix, unlike the main mesh, which
        // takes the bare resource name.
        string morfMeshName = RuntimeServices.op_Addition("Characters/", CharacterData[CharNo].MorfMesh);
        // An empty MorfMesh skips this block and leaves the sub controller's Morf fields as they
        // were.
        if (Extensions.get_length(CharacterData[CharNo].MorfMesh) > 0)
        {
            Transform morfMesh = (Transform)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(RuntimeServices.op_Addition("Characters/", CharacterData[CharNo].MorfMesh), typeof(Transform)), transform.position, transform.rotation);
            morfMesh.name = morfMeshName;
            morfMesh.parent = CharSubControler.CharacterPivot;
            // The morph mesh starts hidden; only the main mesh is shown after loading.
            morfMesh.gameObject.SetActive(false);
            morfMesh.localPosition = Vector3.zero;
            CharSubControler.MorfMesh = morfMesh;
            CharSubControler.MorfAnim = morfMesh.GetChild(0).animation;
            CharSubControler.MorfMat = morfMesh.GetChild(0).FindChild("Renderer").renderer.material;
            CharSubControler.MorfRen = morfMesh.GetChild(0).FindChild("Renderer").renderer;
        }

        // Called last, after every mesh, animation, material and renderer field has been assigned.
        CharSubControler.LoadSubChar();
    }

    public virtual void UnloadActiveCharacter()
    {
        // Unity's bool conversion is false for missing or destroyed objects, so each Destroy runs
        // only on a live mesh.
        if ((bool)CharSubControler.CharacterMesh) UnityEngine.Object.Destroy(CharSubControler.CharacterMesh.gameObject);
        if ((bool)CharSubControler.MorfMesh) UnityEngine.Object.Destroy(CharSubControler.MorfMesh.gameObject);
    }

    public virtual IEnumerator ChengeCharacter(bool Next)
    {
        if (!Lock)
        {
            Lock = true;
            int newChar;
            newChar = 0;
            // Wraps at both ends: with 4 characters, Next from 3 gives 0, and previous from 0
            // gives 3.
            if (Next) if (ActiveChar + 1 <= CharacterData.Length - 1) newChar = ActiveChar + 1; else  newChar = 0; else if (ActiveChar - 1 >= 0) newChar = ActiveChar - 1; else newChar = CharacterData.Length - 1;

            ActiveChar = newChar;
            // The out animation starts, and the loop below yields one frame at a time until the
            // sub controller clears CharChangeLock.
            StartCoroutine_Auto(CharSubControler.AnimateCharChangeOut());


            while (CharSubControler.CharChangeLock) yield return null;
            UnloadActiveCharacter();
            // Destroy takes effect at the end of the frame, so waiting one frame lets
            // UnloadUnusedAssets free the old character's assets.
            yield return null;
            UnityEngine.Resources.UnloadUnusedAssets();
            LoadCharacter(newChar);
            // The menu is refreshed only after the new character has loaded.
            MenuM.UpdateBoostBuild();

            StartCoroutine_Auto(CharSubControler.AnimateCharChangeIn());

            while (CharSubControler.CharChangeLock) yield return null;
            // Released only after the in animation finishes, so the next change cannot overlap
            // this one.
            Lock = false;
        }
    }

    
}
