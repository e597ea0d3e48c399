/*
 * Checks three pieces of building code: which face a raycast normal names, item lookups by ID and
 * by sprite name, and the support preview's colour. The preview test builds its objects by hand
 * and calls Engine.Frame after each change. It then reads the renderer's first shared material or
 * the isBuildable flag.
 */
using UnityEngine;
using Xunit;

// What no scene calls, called here as a scene would, on the stand-in engine.
public class ScriptTests
{
    /// <summary>
    /// Only the hit normal is set, so the result depends on the normal alone.
    /// </summary>
    static MCFace Face(float x, float y, float z)
    {
        return Building.GetHitFace(new RaycastHit { normal = new Vector3(x, y, z) });
    }

    [Fact]
    public void GetHitFaceNamesEachAxisFaceAndNoneForOthers()
    {
        Assert.Equal(MCFace.Up, Face(0, 1, 0));
        Assert.Equal(MCFace.Down, Face(0, -1, 0));
        Assert.Equal(MCFace.North, Face(0, 0, 1));
        Assert.Equal(MCFace.South, Face(0, 0, -1));
        Assert.Equal(MCFace.East, Face(1, 0, 0));
        Assert.Equal(MCFace.West, Face(-1, 0, 0));
        // This vector has length 1 but lies on no axis, so it is expected to name no face.
        Assert.Equal(MCFace.None, Face(0.6f, 0.8f, 0));
    }

    [Fact]
    public void ItemLookUpsFindByIdOrNameAndGiveNullForUnknown()
    {
        ItemDatabase items = new GameObject("Items").AddComponent<ItemDatabase>();
        Assert.Equal("Plank", items.GetItemByID(3).itemName);
        Assert.Equal(28, items.GetItemBySprite("door_iron").itemID);
        Assert.Null(items.GetItemByID(29));
        // The lowercase name is expected to find nothing.
        Assert.Null(items.GetItemBySprite("plank"));
    }

    [Fact]
    public void SupportPreviewIsGreenOnlyWhenSupportedAndClearOrAClearFloor()
    {
        GameObject raft = new GameObject("Raft") { layer = 10 };
        raft.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        GameObject piece = new GameObject("Piece");
        piece.transform.position = new Vector3(0, 1.2f, 0);
        piece.AddComponent<BoxCollider>();
        MeshRenderer look = piece.AddComponent<MeshRenderer>();
        SupportPreviewObject preview = piece.AddComponent<SupportPreviewObject>();
        preview.green = new Material();
        preview.red = new Material();
        GameObject foot = new GameObject("Foot");
        foot.transform.SetParent(piece.transform);
        // The raft box spans y from -0.5 to 0.5, and the foot spans 0.15 to 0.65, so the foot
        // overlaps the raft's top.
        foot.transform.position = new Vector3(0, 0.4f, 0);
        foot.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        preview.childCol = foot.AddComponent<SupportPreviewObject>();
        preview.childCol.second = true;
        GameObject wall = new GameObject("Wall") { layer = 10 };
        wall.transform.position = new Vector3(20, 0, 0);
        wall.AddComponent<BoxCollider>();

        Engine.Frame(0.1f);
        Assert.Same(preview.green, look.sharedMaterials[0]);
        // The wall now overlaps the piece, so the preview turns red.
        wall.transform.position = piece.transform.position;
        Engine.Frame(0.1f);
        Assert.Same(preview.red, look.sharedMaterials[0]);
        wall.transform.position = new Vector3(20, 0, 0);
        // The foot now spans y from 2.75 to 3.25, clear of the raft.
        foot.transform.position = new Vector3(0, 3, 0);
        Engine.Frame(0.1f);
        Assert.False(preview.isBuildable);
        // As a floor piece, the unsupported preview is expected to turn green again.
        preview.sorts = objectsSorts.floor;
        Engine.Frame(0.1f);
        Assert.Same(preview.green, look.sharedMaterials[0]);
    }
}
