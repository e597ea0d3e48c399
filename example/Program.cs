// The start: a console host that does the engine's part for the game's scripts. It registers the two
// scenes, runs frames at a fixed rate and turns each typed line into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Program
{
    /// <summary>
    /// Seconds per simulated frame. wait turns seconds into frames with it, so wait 2 runs 20
    /// frames and wait 0.04 rounds to none.
    /// </summary>
    const float frameTime = 0.1f;
    const string help = @"menu:  play, continue
sea:   buttons: pause, resume, menu, restart, save, craft (the craft view), recipe N, make,
       build (place the piece), rotate, cancel, switch N (piece N), reward N, buy
       i (the inventory key), click N (quick-bar slot N), drag A B (A and B: an inventory
       slot 0-29, qN for quick-bar slot N, or drop), aim X Y Z (look at a point),
       move X Y Z (the player), wait S (let S seconds pass)
       look: what the screen shows; help: this list. A button works only while it is on screen.";
    /// <summary>
    /// One PointerEventData goes to every pointer handler call, and this host fills none of its
    /// fields.
    /// </summary>
    static readonly PointerEventData pointer = new PointerEventData();
    /// <summary>
    /// The objects under the pointer, from the hit object up to its root. Hover compares each new
    /// chain with this one, and Pressed searches it in that order.
    /// </summary>
    static List<GameObject> hovered = new List<GameObject>();

    static void Main()
    {
        // Builders are registered under the index LoadScene takes. Engine.Frame builds a requested
        // scene only at the end of a frame, so the first frame below builds the menu and the
        // second gives its scripts Start and a first Update.
        SceneManager.Register(0, Scenes.Menu);
        SceneManager.Register(1, Scenes.Sea);
        SceneManager.LoadScene(0);
        Engine.Frame(frameTime);
        Engine.Frame(frameTime);
        Console.WriteLine("The menu is open. Type help for the commands.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Runs of spaces give no empty words, so a blank line reaches Do as an empty
                // array.
                Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A missing word, a number that does not parse or a slot index out of range ends
                // up here, and the loop reads the next line. Exceptions inside scripts during a
                // frame are logged by Engine.Send instead.
                Console.WriteLine("That did not work: " + e.Message);
            }
        }
    }

    static void Do(string[] w)
    {
        if (w.Length == 0)
            return;
        // Scenes.current is 0 while the menu is loaded. These commands reach sea objects through
        // Scenes, whose fields then hold nothing or the objects of a sea already torn down.
        if (Scenes.current == 0 && new[] { "i", "click", "drag", "aim", "move" }.Contains(w[0]))
        {
            Console.WriteLine("That is for the sea; the menu is open.");
            return;
        }
        switch (w[0])
        {
            case "help":
                Console.WriteLine(help);
                return;
            case "look":
                Look();
                return;
            case "wait":
                // wait returns before the three closing frames and runs exactly round(S /
                // frameTime) frames, e.g. wait 1.5 runs 15.
                for (int i = (int)Math.Round(Number(w[1]) / frameTime); i > 0; i--)
                    Engine.Frame(frameTime);
                return;
            case "i":
                // Engine.Frame clears Input.key after its scripts run, so the key is down only in
                // the first of the three closing frames.
                Input.key = KeyCode.I;
                break;
            case "click":
                Click(Scenes.quickBar.GetChild(int.Parse(w[1])).gameObject);
                break;
            case "drag":
                Drag(Slot(w[1]), Slot(w[2]));
                break;
            case "aim":
                // Pitch is asin(-dy / |d|) and yaw is atan2(dx, dz), both in degrees. For d = (0,
                // -1, 1) the camera pitches 45 down at yaw 0. The rotation setter turns this world
                // rotation into one local to the player.
                Vector3 d = Point(w) - Scenes.cam.position;
                Scenes.cam.rotation = Quaternion.Euler(Degrees(Math.Asin(-d.y / d.magnitude)), Degrees(Math.Atan2(d.x, d.z)), 0);
                break;
            case "move":
                Scenes.player.position = Point(w);
                break;
            // This takes the first registered button with that name whose object is active in the
            // hierarchy. menu is registered on both the death and the pause panels, so only the
            // visible one matches.
            default:
                (string name, GameObject on, Action<int> press) button = Scenes.buttons.FirstOrDefault(b => b.name == w[0] && b.on.activeInHierarchy);
                if (button.press == null)
                {
                    Console.WriteLine("No " + w[0] + " button is on screen. Type help for the commands.");
                    return;
                }
                // A missing number passes 0, and a second word must be an integer.
                button.press(w.Length > 1 ? int.Parse(w[1]) : 0);
                break;
        }
        // A line takes three frames: what one shows, or the scene it loads, starts in the next, and
        // what comes to overlap is told Enter, then Stay.
        for (int i = 0; i < 3; i++)
            Engine.Frame(frameTime);
    }

    static float Number(string s)
    {
        // Invariant culture, so 0.5 parses the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Vector3 Point(string[] w)
    {
        return new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
    }

    static float Degrees(double radians)
    {
        return (float)(radians * 180 / Math.PI);
    }

    static GameObject Slot(string name)
    {
        // drop names the drop area, qN the quick-bar child N, and a bare number an index into
        // Inventory.slots. For example, q2 is the third quick slot and 12 the thirteenth inventory
        // slot.
        if (name == "drop")
            return Scenes.drop;
        if (name.StartsWith("q"))
            return Scenes.quickBar.GetChild(int.Parse(name.Substring(1))).gameObject;
        return Scenes.inventory.slots[int.Parse(name)];
    }

    // The event system's part, for a touch: it comes over a slot, presses, lifts and leaves. Over a
    // slot it hits the item, unless the item lets rays through; over a hidden slot it hits nothing.
    static GameObject Target(GameObject slot)
    {
        if (!slot.activeInHierarchy)
            return null;
        if (slot.transform.childCount > 0)
        {
            // The item is the slot's first child. It takes the pointer only if both its Image and
            // its CanvasGroup accept rays.
            GameObject item = slot.transform.GetChild(0).gameObject;
            if (item.GetComponent<Image>().raycastTarget && item.GetComponent<CanvasGroup>().blocksRaycasts)
                return item;
        }
        return slot;
    }

    // The hit object and its parents, which the pointer enters together.
    static List<GameObject> Chain(GameObject go)
    {
        List<GameObject> chain = new List<GameObject>();
        // Walks up through the parents, so the list starts at the hit object and ends at the root.
        // A null target gives an empty chain.
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            chain.Add(t.gameObject);
        return chain;
    }

    static T[] Handlers<T>(GameObject go)
    {
        // Inactive objects get no pointer events. Components that are not Behaviours count, having
        // no enabled flag.
        if (go == null || !go.activeInHierarchy)
            return new T[0];
        return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
    }

    // Exit to what the pointer leaves, enter to what it comes over.
    static void Hover(GameObject target)
    {
        // hovered is replaced first, and exits go out before enters. Objects in both chains get
        // neither message: moving to a neighbouring slot exits the old slot and its item, but not
        // the shared grid or canvas.
        List<GameObject> before = hovered, after = Chain(target);
        hovered = after;
        foreach (GameObject go in before.Except(after))
            foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(go))
                h.OnPointerExit(pointer);
        foreach (GameObject go in after.Except(before))
            foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(go))
                h.OnPointerEnter(pointer);
    }

    // The press goes to the first object up the chain that takes a click.
    static GameObject Pressed()
    {
        // The hit object comes first in hovered, so the nearest object with an enabled click
        // handler takes the press, or null if none has one.
        return hovered.FirstOrDefault(go => Handlers<IPointerClickHandler>(go).Length > 0);
    }

    static void Click(GameObject slot)
    {
        Hover(Target(slot));
        // The pressed object is fixed before the frame. Engine.Frame clears Input.mouse, so
        // scripts that poll the mouse see a single one-frame press.
        GameObject pressed = Pressed();
        Input.mouse = true;
        Engine.Frame(frameTime);
        // Up and click go out after the frame. If that frame hid the pressed object, Handlers
        // finds nothing and no click is delivered. Hover(null) then exits everything.
        foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(pressed))
            h.OnPointerUp(pointer);
        foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(pressed))
            h.OnPointerClick(pointer);
        Hover(null);
    }

    static void Drag(GameObject from, GameObject to)
    {
        // Both are chosen on the source: pressed is the nearest click handler and dragged the
        // nearest drag handler, which may be different objects.
        Hover(Target(from));
        GameObject pressed = Pressed();
        GameObject dragged = hovered.FirstOrDefault(go => Handlers<IDragHandler>(go).Length > 0);
        foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(dragged))
            h.OnBeginDrag(pointer);
        // The pointer reaches the target before OnDrag, so the target's enter handlers run first.
        // The whole gesture happens without a frame, and no drop message is sent.
        Hover(Target(to));
        foreach (IDragHandler h in Handlers<IDragHandler>(dragged))
            h.OnDrag(pointer);
        foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(pressed))
            h.OnPointerUp(pointer);
        foreach (IEndDragHandler h in Handlers<IEndDragHandler>(dragged))
            h.OnEndDrag(pointer);
        Hover(null);
    }

    static string F(float f)
    {
        // At most two decimals and no trailing zeros: 97.456 prints 97.46 and 100 prints 100.
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Tint(Color c)
    {
        // Reads a colour by its zero channels. (1, 0, 0) is red, (0, 1, 0) green, and white clear;
        // black counts as red because green is tested first.
        return c.g == 0 ? "red" : c.r == 0 ? "green" : "clear";
    }

    static string Items(Transform slots, int count)
    {
        // Only the slots among the first count children that hold an item, each printed as its
        // index and the item's sprite name.
        IEnumerable<int> full = Enumerable.Range(0, count).Where(i => slots.GetChild(i).childCount > 0);
        return string.Join(", ", full.Select(i => i + " " + slots.GetChild(i).GetChild(0).GetComponent<Image>().sprite.name));
    }

    static void Look()
    {
        if (Scenes.current == 0)
        {
            Console.WriteLine("menu; the model has turned to " + F(Scenes.model.localEulerAngles.y) + "; time x" + F(Time.timeScale));
            return;
        }
        PlayerStats p = Scenes.stats;
        Console.WriteLine("health " + F(p.healthSlider.value) + "/" + p.maxHealth + ", food " + F(p.hungrySlider.value) + "/" + p.maxHungry
            + ", water " + F(p.thirstSlider.value) + "/" + p.maxThirst + "; time x" + F(Time.timeScale));
        // Lists every registered panel that is active in the hierarchy, the cancel and rotate
        // buttons included.
        Console.WriteLine("on screen: " + string.Join(", ", Scenes.panels.Where(x => x.Value.activeInHierarchy).Select(x => x.Key)));
        // 30 matches the slotAmount that Scenes.Sea gives the inventory.
        Console.WriteLine("slots: " + Items(Scenes.inventory.slotParent.transform, 30));
        Console.WriteLine("quick bar: " + Items(Scenes.quickBar, Scenes.quickBar.childCount));
        // FindGameObjectWithTag finds active objects only, so the recipe prints only while the
        // craft view and a pad in it are showing.
        GameObject pad = GameObject.FindGameObjectWithTag("CraftPad");
        if (pad != null)
        {
            Craft craft = pad.GetComponent<Craft>();
            // Each of the four ingredients is printed with the tint of the pad's child image of
            // the same index.
            Console.WriteLine("recipe " + Scenes.items.GetItemByID(craft.itemId).itemName + " from " + string.Join(", ", Enumerable.Range(0, 4).Select(j =>
                Scenes.items.GetItemByID(craft.array[j]).itemName + " " + Tint(pad.transform.GetChild(j).GetComponent<Image>().color))));
        }
        Building b = Scenes.building;
        if (b.isBuilding)
            Console.WriteLine("building " + b.currentObject.name + " at " + b.currentPreview.position + " turned " + b.currentPreview.localEulerAngles
                + ", " + Tint(b.currentPreview.GetComponent<MeshRenderer>().materials[0].color));
        // Placed pieces are the layer-10 clones. The raft and island are on that layer but are not
        // clones, and the templates under Prefabs carry no (Clone) suffix.
        foreach (GameObject go in Engine.objects.Where(go => go.layer == 10 && go.name.EndsWith("(Clone)")))
        {
            Light light = go.GetComponent<Light>();
            Console.WriteLine("placed " + go.name.Replace("(Clone)", "") + " at " + go.transform.position + " turned "
                + go.transform.localEulerAngles + (light == null ? "" : ", light " + F(light.intensity)));
        }
        Console.WriteLine("shark at " + Scenes.shark.position + ", " + (SharkAI.isCircle ? "patrolling" : "chasing"));
        // Counts only active FoodItem-tagged objects, so the box templates under the inactive
        // Prefabs object are left out.
        Console.WriteLine("player at " + Scenes.player.position + (FirstPersonController.isWater ? ", in the water" : "")
            + "; floating boxes " + GameObject.FindGameObjectsWithTag("FoodItem").Length);
    }
}
