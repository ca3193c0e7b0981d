/*
 * Keeps a pool of tile instances indexed by config, type and variant, all 1-based, with the
 * variant names read from a text manifest in Resources. LoadTileDatabase builds the nested lists
 * from the manifest and pre-creates one instance per variant, so it must run before any other
 * fetch. FetchPart hands out the first pooled instance or loads a new one from
 * "Environment/TileSet_<config>/<name>" and records it in InfoPool. ReturnPart hides a part and
 * puts it back in the list picked by its own Config, Type and Var. The branch methods scan
 * InfoPool and edit the shared run path lists in GameInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Tile
{
	public Transform Trans;

	public Vector3 Step;

	public Core_Tile_ControlSc TileInfo;
}

[Serializable]
public class TileSetConfig
{
	public float Length;
}

[Serializable]
public class Core_PoolSc : MonoBehaviour
{
	private string[] TileDataBase_Lines;

	private string[] TileDataBase_NameRef;

	/// <summary>
	/// Every instance FetchPart has created, whether active or pooled; ReturnPart leaves it here,
	/// so the branch methods can find tiles through it.
	/// </summary>
	public List<Core_Tile_ControlSc> InfoPool;

	/// <summary>
	/// Same [config-1][type-1][id-1] layout as TileName; ScalePart reads it to choose which random
	/// flips to apply.
	/// </summary>
	public List<List<List<int>>> TilingType;

	/// <summary>
	/// [config-1][type-1][id-1] gives the list of hidden instances of one variant that are ready to
	/// be handed out.
	/// </summary>
	public List<List<List<List<Transform>>>> TilePool;

	/// <summary>
	/// One control component per variant, taken from the instance that LoadTileDatabase
	/// pre-creates.
	/// </summary>
	public List<List<List<Core_Tile_ControlSc>>> TileScDic;

	/// <summary>
	/// Resource name per variant; a name's index plus one is the Id passed to FetchPart.
	/// </summary>
	public List<List<List<String>>> TileName;

    public Core_PoolSc()
    {
        InfoPool = new List<Core_Tile_ControlSc>();
        TilingType = new List<List<List<int>>>();
        TilePool = new List<List<List<List<Transform>>>>();
        TileScDic = new List<List<List<Core_Tile_ControlSc>>>();
        TileName = new List<List<List<string>>>();
    }

    public virtual void Start()
    {
    }

    public virtual void FetchPart(Tile TrgTile, int Config, int Type)
    {
        // Random.Range with int arguments excludes the max, so Count 4 gives an Id from 1 to 4.
        int randomId = UnityEngine.Random.Range(1, TilePool[Config - 1][Type - 1].Count + 1);
        FetchPart(TrgTile, Config, Type, randomId);
    }

    public virtual void FetchPart(Tile TrgTile, int Config, int Type, int Id)
    {
        FetchPart(TrgTile, Config, Type, Id, false);
    }

    public virtual void FetchPart(Tile TrgTile, int Config, int Type, int Id, bool FetchToPool)
    {
        Transform part = null;
        // Reuses the oldest pooled instance first; a new one is created only when this variant's
        // list is empty.
        if (TilePool[Config - 1][Type - 1][Id - 1].Count > 0)
        {
            part = TilePool[Config - 1][Type - 1][Id - 1][0];
            TilePool[Config - 1][Type - 1][Id - 1].RemoveAt(0);
        }
        if ((UnityEngine.Object)part == (UnityEngine.Object)null)
        {
            string tileName = TileName[Config - 1][Type - 1][Id - 1];
            // Logs the missing name; the instantiate on the next line uses the same path.
            if (!(bool)(Transform)Resources.Load("Environment/TileSet_" + Config + "/" + tileName, typeof(Transform)))
            {
                Debug.LogError("No Tile - " + tileName);
            }
            part = (Transform)UnityEngine.Object.Instantiate(Resources.Load("Environment/TileSet_" + Config + "/" + tileName, typeof(Transform)), base.transform.position, base.transform.rotation);
            part.name = tileName;
            // Stamps the new instance with its indices so ReturnPart can later route it back to
            // the right list, and caches its transform and the Rails child.
            Core_Tile_ControlSc tileSc = (Core_Tile_ControlSc)part.GetComponent(typeof(Core_Tile_ControlSc));
            InfoPool.Add(tileSc);
            tileSc.Config = Config;
            tileSc.Type = Type;
            tileSc.Var = Id;
            tileSc.MyTransform = part;
            tileSc.Rails = (Core_Tile_RailsSc)part.FindChild("Rails").GetComponent(typeof(Core_Tile_RailsSc));
        }
        // With FetchToPool the part goes straight back into the pool and TrgTile is never used,
        // which is why LoadTileDatabase can pass null.
        if (FetchToPool)
        {
            ReturnPart(part);
        }
        if (!FetchToPool)
        {
            part.gameObject.SetActive(true);
            TrgTile.Trans = part;
            TrgTile.TileInfo = (Core_Tile_ControlSc)part.GetComponent(typeof(Core_Tile_ControlSc));
        }
    }

    /// <summary>
    /// Returns every active tile whose Branch equals BranchNo, then clears the run path list for
    /// that branch: 1 is main, 2 is left, 3 is right. ReturnPart does not remove entries from
    /// InfoPool, so the loop index stays valid.
    /// </summary>
    public virtual void ReturnBranch(int BranchNo)
    {
        for (int i = 0; i < InfoPool.Count; i++)
        {
            if (InfoPool[i].TileActive && InfoPool[i].Branch == BranchNo)
            {
                ReturnPart(InfoPool[i].MyTransform);
            }
        }
        if (BranchNo == 1)
        {
            GameInfo.RunPath_Main.Clear();
        }
        if (BranchNo == 2)
        {
            GameInfo.RunPath_Sub_Left.Clear();
        }
        if (BranchNo == 3)
        {
            GameInfo.RunPath_Sub_Right.Clear();
        }
    }

    /// <summary>
    /// Relabels every active tile with a non-zero Branch to BranchNo, then appends the left list
    /// and then the right list to the main run path and empties both side lists.
    /// </summary>
    public virtual void ChangeBranch(int BranchNo)
    {
        for (int i = 0; i < InfoPool.Count; i++)
        {
            if (InfoPool[i].TileActive && InfoPool[i].Branch != 0)
            {
                InfoPool[i].Branch = BranchNo;
            }
        }
        List<Core_Tile_ControlSc> source = null;
        if (BranchNo == 2)
        {
            source = GameInfo.RunPath_Sub_Left;
        }
        if (BranchNo == 3)
        {
            source = GameInfo.RunPath_Sub_Right;
        }
        for (int j = 0; j < GameInfo.RunPath_Sub_Left.Count; j++)
        {
            GameInfo.RunPath_Main.Add(GameInfo.RunPath_Sub_Left[j]);
        }
        for (int k = 0; k < GameInfo.RunPath_Sub_Right.Count; k++)
        {
            GameInfo.RunPath_Main.Add(GameInfo.RunPath_Sub_Right[k]);
        }
        GameInfo.RunPath_Sub_Left.Clear();
        GameInfo.RunPath_Sub_Right.Clear();
    }

    public virtual void ScalePart(Transform TrgPart, int Config, int Type, int Id)
    {
        // Type 2 mirrors along z at random; type 3 mirrors along both x and z; any other value
        // leaves the scale as it is.
        int tilingType = TilingType[Config - 1][Type - 1][Id - 1];
        if (tilingType == 2)
        {
            Vector3 localScale = TrgPart.localScale;
            // Range(0, 10) yields 0 to 9, so 5 to 9 keeps +1 and 0 to 4 mirrors, an even chance.
            localScale.z = (UnityEngine.Random.Range(0, 10) >= 5) ? 1f : -1f;
            TrgPart.localScale = localScale;
        }
        if (tilingType != 3)
        {
            return;
        }
        Vector3 flippedX = TrgPart.localScale;
        flippedX.x = (UnityEngine.Random.Range(0, 10) >= 5) ? 1f : -1f;
        TrgPart.localScale = flippedX;
        Vector3 flippedZ = TrgPart.localScale;
        flippedZ.z = (UnityEngine.Random.Range(0, 10) >= 5) ? 1f : -1f;
        TrgPart.localScale = flippedZ;
    }

    public virtual void LoadTileDatabase()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("TileSetManifest");
        TileDataBase_Lines = textAsset.text.Split('\n');
        // The first two manifest lines are skipped; each later row is config, type, name, and rows
        // with fewer than three fields are ignored.
        for (int i = 2; i < TileDataBase_Lines.Length; i++)
        {
            string[] fields = TileDataBase_Lines[i].Split(',', '\n');
            if (fields.Length <= 2)
            {
                continue;
            }
            int config = int.Parse(fields[0]);
            int type = int.Parse(fields[1]);
            // The lists grow by only one entry at a time, so a config or type may be at most one
            // above the current count; config 3 arriving while only config 1 exists would index
            // out of range.
            if (TilePool.Count < config)
            {
                TileScDic.Add(new List<List<Core_Tile_ControlSc>>());
                TilePool.Add(new List<List<List<Transform>>>());
                TileName.Add(new List<List<string>>());
            }
            if (TilePool[config - 1].Count < type)
            {
                TileScDic[config - 1].Add(new List<Core_Tile_ControlSc>());
                TilePool[config - 1].Add(new List<List<Transform>>());
                TileName[config - 1].Add(new List<string>());
            }
            // The variant's Id is its position after this Add: the third name under a type becomes
            // Id 3.
            TilePool[config - 1][type - 1].Add(new List<Transform>());
            TileName[config - 1][type - 1].Add(fields[2]);
            FetchPart(null, config, type, TilePool[config - 1][type - 1].Count, true);
            TileScDic[config - 1][type - 1].Add((Core_Tile_ControlSc)TilePool[config - 1][type - 1][TilePool[config - 1][type - 1].Count - 1][0].GetComponent(typeof(Core_Tile_ControlSc)));
        }
    }

    /// <summary>
    /// Expects a part created by FetchPart, since its Config, Type and Var choose the list it goes
    /// back into.
    /// </summary>
    public virtual void ReturnPart(Transform Part)
    {
        Part.parent = base.transform;
        Part.gameObject.SetActive(false);
        Part.position = base.transform.position;
        Core_Tile_ControlSc tileSc = (Core_Tile_ControlSc)Part.GetComponent(typeof(Core_Tile_ControlSc));
        tileSc.TileActive = false;
        TilePool[tileSc.Config - 1][tileSc.Type - 1][tileSc.Var - 1].Add(Part);
    }

    /// <summary>
    /// Returns the 1-based (config, type, id) of the first matching name; a match at
    /// TileName[0][2][1] gives (1, 3, 2). A match can never give zero, so Vector3.zero marks not
    /// found.
    /// </summary>
    public virtual Vector3 GetTileOrigin(string SearchName)
    {
        Vector3 zero;
        zero = default(Vector3);
        for (int i = 0; i < TileName.Count; i++)
        {
            for (int j = 0; j < TileName[i].Count; j++)
            {
                for (int k = 0; k < TileName[i][j].Count; k++)
                {
                    if (TileName[i][j][k] == SearchName)
                    {
                        zero = new Vector3(i + 1, j + 1, k + 1);
                        return zero;
                    }
                }
            }
        }
        if (zero == Vector3.zero)
        {
            Debug.Log((object)"Warning! Tile origin not found.");
        }
        return default(Vector3);
    }

    public virtual void Main()
    {
    }
}
