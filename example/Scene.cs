// Unity's part of the game: the scene, the panel prefabs that PushPanel loads, and clicks as typed lines.
// Textures and sounds are blank placeholders named after what they show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The scene's top-level objects in creation order. Run searches only these and their active
    /// descendants, so an object not made through Root is never reached by a typed line.
    /// </summary>
    private static List<GameObject> roots;

    // Loads the scene afresh and runs its first frame.
    public static void Load()
    {
        // Marks every object from an earlier load destroyed and drops pending invokes, so Load can
        // run again without old objects lingering in the scene.
        Engine.Reset();
        // Prefabs must be registered before the Step at the end, because
        // GameNavigationController.Start pushes the first panel then.
        RegisterPrefabs();
        // Five body folders with six textures each, 30 in all; for example
        // "BodyItems/girl/shoes/5" holds a blank named "girl/shoes 5".
        foreach (string body in new[] { "boy/shirts", "boy/pants", "boy/shoes", "girl/dresses", "girl/shoes" })
        {
            for (int i = 0; i < 6; i++)
            {
                Resources.Register("BodyItems/" + body + "/" + i, Blank(body + " " + i));
            }
        }

        roots = new List<GameObject>();
        // Its Awake sets the static Instance at once; its Start waits for the Step below.
        Root("GameNavigationController").AddComponent<GameNavigationController>();
        Root("AdvertisementManager").AddComponent<AdvertisementManager>();

        SoundManager sound = Root("SoundManager").AddComponent<SoundManager>();
        // Two separate sources, so a one-shot effect does not replace the music clip.
        sound.effectsSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClickSound = new AudioClip("button click");
        sound.button1Sound = new AudioClip("button 1");
        sound.trashSound = new AudioClip("trash");
        sound.menuBackgroundSound = new AudioClip("menu background");
        sound.endGameSound = new AudioClip("end game");

        // The ParticleSystem is added after the script, which works because EmitTheParticles looks
        // it up only when it is called.
        Root("ShineParticles").AddComponent<EmitShineParticles>().gameObject.AddComponent<ParticleSystem>();
        Root("SelectionParticles").AddComponent<EmitSlectionParticle>().gameObject.AddComponent<ParticleSystem>();

        SurprizeBox box = Root("SurprizeBox").AddComponent<SurprizeBox>();
        box.gameObject.AddComponent<TweenScale>();
        // Names and textures are parallel arrays: index 0 pairs "Characters" with the character 2
        // texture, and index 1 pairs "Girl Shoes" with the girl shoes texture.
        box.categoriesText = new[] { "Characters", "Girl Shoes" };
        box.categoriesTextures = new[] { Blank("character 2"), Blank("girl shoes") };

        // A zero-second step runs Start on every active behaviour, so the selection screen is open
        // before the first panels line is printed.
        Engine.Step(0);
    }

    // "wait S", "push STATE", or "OBJECT METHOD [CHILD]": METHOD sent to the active OBJECT with its CHILD, as a click does.
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do not change the word count.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // Invariant culture, so "0.5" means half a second whatever the locale; invokes due
            // within that time run in order.
            Engine.Step(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words.Length == 2 && words[0] == "push")
        {
            // Enum.Parse is case-sensitive and throws on an unknown name, which the caller
            // reports.
            GameNavigationController.Instance.PushPanel(Enum.Parse<GameNavigationController.GameState>(words[1]));
        }
        else if (words.Length == 2 || words.Length == 3)
        {
            // Roots are tried in creation order, and inside each root the newest active match
            // wins, so with two "Store" panels open the later one gets the message.
            GameObject target = roots.Select(r => Find(r, words[0])).FirstOrDefault(o => o != null) ?? throw new ArgumentException("no active object " + words[0]);
            // Transform.Find takes a slash path, so "Grid/0" reaches a grandchild; an unknown
            // child throws before anything is sent.
            Transform child = words.Length == 3 ? target.transform.Find(words[2]) ?? throw new ArgumentException("no child " + words[2]) : null;
            // The child's GameObject goes as the single argument, or null when no child is named;
            // a receiver with no parameter is called without it.
            target.SendMessage(words[1], child?.gameObject);
        }
        else
        {
            // Reached for one word, for more than three words, or for an empty line.
            throw new ArgumentException("not a line to follow");
        }
        // Runs Start for anything the line created, such as a pushed panel, before the panels list
        // is printed.
        Engine.Step(0);
    }

    public static string OpenPanels()
    {
        // Children of the navigation controller in the order they were parented, oldest first; a
        // destroyed panel is unparented and drops out.
        return string.Join(", ", GameNavigationController.Instance.transform.Cast<Transform>().Select(t => t.name));
    }

    // The newest active object of that name.
    private static GameObject Find(GameObject o, string name)
    {
        // An inactive object hides its whole subtree, so the items of a hidden grid cannot be
        // clicked.
        if (!o.activeSelf)
        {
            return null;
        }
        // Children are searched newest first and depth first, and the first match is returned.
        return o.name == name ? o : o.transform.Cast<Transform>().Reverse().Select(t => Find(t.gameObject, name)).FirstOrDefault(f => f != null);
    }

    private static void RegisterPrefabs()
    {
        // Each panel's prefab is a builder that runs anew on every PushPanel and fills the fields
        // that an inspector would.
        Panel<SelectionScreenPanel>("SelectionScreen", (panel, root) =>
        {
            panel.selectionGrid = Child(root, "Grid");
            panel.selectionGrid.AddComponent<UICenterOnChild>();
            panel.charactersInGrid = Items(panel.selectionGrid, "character", 3, 0);
        });
        // These two states have no script, only a bare object of that name.
        Resources.Register("Panels/SpaScene", () => new GameObject("SpaScene"));
        Panel<MakeOverPanel>("MakeOverScreen", (panel, root) =>
        {
            panel.girlHead = Widget(root, "GirlHead");
            panel.boy = Widget(root, "Boy");
            panel.GirlbodyItems = new[] { Widget(root, "GirlDressWorn"), Widget(root, "GirlShoesWorn") };
            panel.boyBodyItems = new[] { Widget(root, "BoyShirtWorn"), Widget(root, "BoyPantsWorn"), Widget(root, "BoyShoesWorn") };
            panel.girlsHeadsTexture = new[] { Blank("girl head 0"), Blank("girl head 1"), Blank("girl head 2") };
            panel.boyTexture = new[] { Blank("boy 0"), Blank("boy 1"), Blank("boy 2") };
            panel.mainCatInGrid = Items(Child(root, "Categories"), "category", 5, 1);

            // Filled inside the Select below in the order of the grid names, so items[3] holds the
            // girl dresses.
            GameObject[][] items = new GameObject[5][];
            panel.subBoyGrids = new[] { "BoyShirts", "BoyPants", "BoyShoes", "GirlDresses", "GirlShoes" }.Select((name, i) =>
            {
                GameObject grid = Child(root, name);
                items[i] = Items(grid, name, 6, 0);
                // Added after the six items, so the items keep child indices 0 to 5 and the bin is
                // child 6.
                Child(grid, "bin");
                // Every child gets a TweenScale, the bin included.
                foreach (Transform item in grid.transform)
                {
                    item.gameObject.AddComponent<TweenScale>();
                }
                // Sub-grids start hidden, so Run cannot reach their items until something shows a
                // grid.
                grid.SetActive(false);
                return grid;
            }).ToArray();
            panel.BoyShirtsInGrid = items[0];
            panel.BoyPantsInGrid = items[1];
            panel.BoyShoesInGrid = items[2];
            panel.girlDressInGrid = items[3];
            panel.girlShoesInGrid = items[4];
        });
        Resources.Register("Panels/FinalScene", () => new GameObject("FinalScene"));
        Panel<StorePanel>("Store", (panel, root) =>
        {
            panel.watchVideoButtons = new[] { Button(root, "WatchCharacter"), Button(root, "WatchGirlShoes") };
            panel.buyButton = Button(root, "Buy").GetComponent<UIButton>();
            panel.itemsTextures = new[] { Blank("character 2"), Blank("girl shoes") };
            panel.watchButtonGreyed = Blank("watch button greyed");
            panel.buyButtonGreyed = Blank("buy button greyed");
        });
        Panel<WatchVideoPopup>("WatchVideoPopup", (panel, root) =>
        {
            panel.itemText = Child(root, "Text").AddComponent<UILabel>();
            panel.itemTexture = Widget(root, "Item");
        });
        Panel<TryLaterVideoPopup>("TryLaterVideoPopup", (panel, root) => { });
        // The TweenAlpha sits on the popup's root itself.
        Panel<StoreCongratzPopup>("StoreCongratzPopup", (panel, root) => root.AddComponent<TweenAlpha>());
        Panel<PrivacyPolicyPanel>("PrivacyPolicy", (panel, root) => { });
        Panel<RateScript>("RatePanel", (panel, root) =>
        {
            panel.starsRoot = Child(root, "Stars");
            panel.emptyStar = Blank("empty star");
            panel.fullStar = Blank("full star");
            for (int i = 1; i <= 5; i++)
            {
                // The stars are children "1" to "5" of Stars, and each starts with the empty-star
                // texture.
                Widget(panel.starsRoot, i.ToString()).mainTexture = panel.emptyStar;
            }
        });
    }

    // A prefab: the panel's object with its script, the fields that the inspector would set filled in.
    private static void Panel<T>(string state, Action<T, GameObject> fill) where T : BasePanel, new()
    {
        Resources.Register("Panels/" + state, () =>
        {
            TextWriter output = Console.Out;
            // Silences the log while building, so the texture, text and hidden lines that the
            // setters write here don't appear on every push.
            Console.SetOut(TextWriter.Null);
            GameObject root = new GameObject(state);
            // AddComponent runs the panel's Awake before fill sets any field, so Awake sees those
            // fields empty; Start comes later, at the next Step.
            fill(root.AddComponent<T>(), root);
            Console.SetOut(output);
            return root;
        });
    }

    private static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        roots.Add(root);
        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Setting parent adds the child to the parent's list, which Find, enumeration and Destroy
        // all walk.
        child.transform.parent = parent.transform;
        return child;
    }

    private static UITexture Widget(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<UITexture>();
    }

    private static UITexture Button(GameObject parent, string name)
    {
        UITexture button = Widget(parent, name);
        // A button's texture is a blank named after the button, for example "Buy".
        button.mainTexture = Blank(name);
        button.gameObject.AddComponent<UIButton>();
        return button;
    }

    // Items "0", "1", ... of a grid: an icon and a lock child at lockIndex.
    private static GameObject[] Items(GameObject grid, string what, int count, int lockIndex)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            UITexture item = Widget(grid, i.ToString());
            item.mainTexture = Blank(what + " " + i);
            // Only lockIndex 1 adds a label ahead of the lock, which puts the lock at child 1; any
            // other value leaves the lock at child 0.
            if (lockIndex == 1)
            {
                Child(item.gameObject, "label");
            }
            Child(item.gameObject, "lock");
            return item.gameObject;
        }).ToArray();
    }

    private static Texture Blank(string name)
    {
        // Every placeholder is 64 by 64.
        return new Texture(name, 64, 64);
    }
}
