/*
 * Drives each puzzle component the way a player would and checks the doors in its Open array, its
 * saved PlayerPrefs key and the active scene. Every puzzle is built with Make, so its fields are
 * filled while its object is inactive. The test then presses buttons or calls public methods, and
 * moves time forward with Engine.Run. Several tests then build a second puzzle with the same name
 * and ID and expect it to wake already solved. That shows the first puzzle's saved key is read
 * back when a component wakes. Each test relies on the RoomTest constructor loading the "Test"
 * scene and clearing PlayerPrefs first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : RoomTest
{
    [Fact]
    public void LightsOutFlipsNeighboursOpensOnAllHeadsAndResetsOnEnable()
    {
        // The drawer starts inactive, so the only thing that can activate it is the solved grid.
        GameObject drawer = Go("drawer", false);
        // The rows live outside the setup lambda so the test can still reach each cell after Make
        // returns.
        HeibaiqiItem[][] rows = new HeibaiqiItem[5][];
        // The lambda runs before the grid's object is activated, so the cells, the five row
        // arrays, Open and sprite are all in place when the component wakes and lays out its
        // board.
        HeibaiqiTrigger grid = Make<HeibaiqiTrigger>("grid", t =>
        {
            for (int r = 0; r < 5; r++)
            {
                rows[r] = new HeibaiqiItem[5];
                for (int c = 0; c < 5; c++)
                {
                    GameObject cell = Go("cell", true, t.transform);
                    // Each cell needs a Button because clicks are sent through onClick, and an
                    // Image for the component to draw on.
                    cell.AddComponent<Button>();
                    cell.AddComponent<Image>();
                    rows[r][c] = cell.AddComponent<HeibaiqiItem>();
                }
            }
            t.ItemRow0 = rows[0];
            t.ItemRow1 = rows[1];
            t.ItemRow2 = rows[2];
            t.ItemRow3 = rows[3];
            t.ItemRow4 = rows[4];
            t.Open = new[] { drawer };
            t.sprite = new Sprite("black");
        });
        // The cells are flattened row by row, so the cell at row r and column c sits at index r *
        // 5 + c, which matches start[] below.
        HeibaiqiItem[] all = rows.SelectMany(row => row).ToArray();
        // This captures the layout the component set up on waking. Only the first row of it is
        // pinned by the next assert.
        bool[] start = all.Select(item => item.heads).ToArray();
        Assert.Equal(new[] { true, false, true, true, true }, start.Take(5));

        // A corner cell has no neighbour above it or to its left. Pressing it flips itself, its
        // right neighbour and the cell below it, so exactly these three cells differ from start.
        rows[0][0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { rows[0][0], rows[0][1], rows[1][0] }, all.Where((item, i) => item.heads != start[i]));

        // This builds a board that is one move from solved: every cell has heads true except the
        // three cells that the corner press will flip back.
        foreach (HeibaiqiItem item in all) item.heads = true;
        rows[0][0].heads = rows[0][1].heads = rows[1][0].heads = false;
        rows[0][0].GetComponent<Button>().onClick.Invoke();
        // The open is delayed: the drawer is still shut at 1.4 s and open by 1.6 s.
        Engine.Run(1.4f);
        Assert.False(drawer.activeSelf);
        Engine.Run(0.2f);
        Assert.True(drawer.activeSelf);
        // The solved state is saved under "Trigger" followed by the object's name and its ID. The
        // ID is 0 here, so the key is "Triggergrid0".
        Assert.Equal(1, PlayerPrefs.GetInt("Triggergrid0"));

        // Switching the object off and on re-enables the component, which brings back the starting
        // layout captured in start.
        grid.gameObject.SetActive(false);
        grid.gameObject.SetActive(true);
        Assert.Equal(start, all.Select(item => item.heads));
    }

    /// <summary>
    /// The helper fills the fields every symbol lock needs. It runs the test's own setup last, so
    /// that setup can override any of them before the object wakes.
    /// </summary>
    static ImageCodeBox SymbolLock(GameObject door, Sprite[] sprites, Image[] images, System.Action<ImageCodeBox> setup)
    {
        return Make<ImageCodeBox>("box", b =>
        {
            b.Open = new[] { door };
            b.spriteArray = sprites;
            b.imageList = images;
            b.sceneName = "";
            setup(b);
        });
    }

    [Fact]
    public void SymbolLockCyclesAndOpensOnTheRightCodeIntoItsScene()
    {
        GameObject door = Go("door", false);
        // Seven sprites give the symbols indices 0 to 6. Each of the four images is one slot of
        // the code.
        Sprite[] sprites = Enumerable.Range(0, 7).Select(i => new Sprite("symbol" + i)).ToArray();
        Image[] images = Enumerable.Range(0, 4).Select(i => Go("slot").AddComponent<Image>()).ToArray();
        ImageCodeBox box = SymbolLock(door, sprites, images, b => b.sceneName = "Cellar");
        // Each OnNumClick(0) moves slot 0 one symbol on. After the i-th press the slot shows
        // sprites[i], and the other three slots stay on symbol 0.
        for (int i = 1; i <= 6; i++)
        {
            box.OnNumClick(0);
            Assert.Same(sprites[i], images[0].sprite);
        }
        // With symbols 6, 0, 0, 0 the code is wrong, so the door is still shut well after the
        // one-second open delay.
        Engine.Run(1.1f);
        Assert.False(door.activeSelf);

        // The seventh click wraps to 0, the right code 0000.
        box.OnNumClick(0);
        Assert.Same(sprites[0], images[0].sprite);
        // After the right code the door opens between 0.9 s and 1.1 s later, and the box then
        // loads its sceneName.
        Engine.Run(0.9f);
        Assert.False(door.activeSelf);
        Engine.Run(0.2f);
        Assert.True(door.activeSelf);
        Assert.Equal("Cellar", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SymbolLockWithKeyChecksOnlyWithTheSelectedItemAndUsesItUp()
    {
        GameObject door = Go("door", false);
        // Sprites and images are left null because only the check button is used here.
        ImageCodeBox box = SymbolLock(door, null, null, b =>
        {
            b.needkey = true;
            b.ID = 7;
        });
        // With needkey set and nothing in the knapsack, the check does nothing.
        box.OnClickCheckButton();
        // Holding item 7 without selecting it is still not enough, so the door stays shut.
        Hold(7);
        box.OnClickCheckButton();
        Engine.Run(1.1f);
        Assert.False(door.activeSelf);

        // Once item 7 is selected, the check uses it up at once and opens the door within 1.1 s.
        Knapsack.Instance.SelectItem(7);
        box.OnClickCheckButton();
        Assert.False(Knapsack.Instance.FindItemById(7));
        Engine.Run(1.1f);
        Assert.True(door.activeSelf);
        // The active scene is still the one RoomTest loaded, because this box keeps the sceneName
        // the helper gave it.
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DialLockStepsWrapsIgnoresClicksInsideRestTimeAndOpens()
    {
        GameObject door = Go("door", false);
        Transform dial = Go("dial").transform;
        RotateTrigger dials = Make<RotateTrigger>("dials", r =>
        {
            r.Open = new[] { door };
            r.GoArray = new[] { dial, Go("dial2").transform };
            r.CurNum = new[] { 11, 3 };
            r.rightNumArray = new[] { 1, 3 };
        });
        // The first wait lets the dials' rest time pass, so that the first press counts.
        Engine.Run(0.3f);
        dials.OnClickOut(0);
        // This second press falls inside the rest time and is ignored, so dial 0 goes from 11 only
        // to 12.
        dials.OnClickOut(0);
        Assert.Equal(12, dials.CurNum[0]);
        Engine.Run(0.3f);
        // After the rest time another press moves 12 on to 1, so the dial wraps from 12 back to 1.
        // Both dials now match rightNumArray {1, 3}.
        dials.OnClickOut(0);
        Assert.Equal(1, dials.CurNum[0]);
        Engine.Run(0.9f);
        // The dial object is left turned to -60 degrees at value 1. The door then opens between
        // 0.9 s and 1.1 s after the matching press.
        Assert.Equal(-60, dial.rotation.eulerAngles.z, 3);
        Assert.False(door.activeSelf);
        Engine.Run(0.2f);
        Assert.True(door.activeSelf);
    }

    [Fact]
    public void RootSequenceOpensWhenTheLatestClicksMatch()
    {
        GameObject door = Go("door", false);
        // numArray keeps the latest three values, and each press records its root's index plus
        // one.
        GameObject[] roots = Enumerable.Range(0, 3).Select(i => Go("root", false)).ToArray();
        RootTrigger root = Make<RootTrigger>("roots", r =>
        {
            r.Open = new[] { door };
            r.rootArray = roots;
            r.numArray = new List<int> { 0, 0, 0 };
            r.rightNumArray = new[] { 2, 1, 3 };
        });
        root.OnClick(0);
        root.OnClick(1);
        // The presses so far give 1, 2, 1. The latest three do not match {2, 1, 3}.
        root.OnClick(0);
        Assert.False(door.activeSelf);
        // This press records 3, so the latest three become 2, 1, 3 and the door opens at once.
        root.OnClick(2);
        Assert.True(door.activeSelf);
        // The pressed root is shown and hidden again within 0.25 s.
        Assert.True(roots[2].activeSelf);
        Engine.Run(0.25f);
        Assert.False(roots[2].activeSelf);
    }

    /// <summary>
    /// Each weight is a child of the scale with an "item" Image child. The x position is where the
    /// weight moves to when weights are swapped.
    /// </summary>
    static WeightItem Weight(WeightTrigger scale, int weight, int location, float x)
    {
        GameObject go = Go("weight", true, scale.transform);
        go.transform.localPosition = new Vector3(x, 0, 0);
        Go("item", true, go.transform).AddComponent<Image>();
        WeightItem item = go.AddComponent<WeightItem>();
        item.weight = weight;
        item.location = location;
        return item;
    }

    [Fact]
    public void BalanceSwapsWeightsOpensWhenLevelAndLoadsTheWin()
    {
        GameObject door = Go("door", false);
        WeightItem light = null, heavy = null;
        WeightTrigger scale = Make<WeightTrigger>("scale", w =>
        {
            w.Open = new[] { door };
            // powerArray gives the value at each location. The light weight sits at location 0 and
            // the heavy one at location 4.
            w.powerArray = new[] { 2, 0, 0, 0, 4 };
            light = Weight(w, 2, 0, 0);
            heavy = Weight(w, 4, 4, 100);
            w.itemArray = new[] { light, heavy };
        });
        // After the scale settles it tilts: the light side rises to -10 and the heavy side to 110.
        Engine.Run(0.6f);
        Assert.Equal(-10, light.transform.localPosition.y, 3);
        Assert.Equal(110, heavy.transform.localPosition.y, 3);

        Click(light);
        // Pressing a weight selects it and turns its item image black.
        Assert.Equal(Color.black, light.transform.Find("item").GetComponent<Image>().color);
        // Pressing a second weight swaps the two. The light one takes location 4 and x 100, and
        // raycasts stay blocked while they move.
        Click(heavy);
        Assert.Equal(4, light.location);
        Assert.Equal(100, light.transform.position.x);
        Assert.False(scale.GetComponent<CanvasGroup>().blocksRaycasts);
        Engine.Run(0.6f);
        // Swapped, both sides read 50, so the scale is level. The door opens between 0.6 s and 1.1
        // s after the swap.
        Assert.Equal(50, light.transform.localPosition.y, 3);
        Assert.Equal(50, heavy.transform.localPosition.y, 3);
        Assert.False(door.activeSelf);
        Engine.Run(0.5f);
        Assert.True(door.activeSelf);
        Assert.False(light.gameObject.activeSelf);
        Assert.True(heavy.gameObject.activeSelf);

        GameObject door2 = Go("door", false);
        WeightItem atFour = null;
        // This scale starts in the level arrangement, so on waking it opens its door, hides the
        // weight at location 4 and stops taking input.
        WeightTrigger loaded = Make<WeightTrigger>("scale", w =>
        {
            w.Open = new[] { door2 };
            w.powerArray = new[] { 2, 0, 0, 0, 4 };
            atFour = Weight(w, 2, 4, 0);
            w.itemArray = new[] { Weight(w, 4, 0, 100), atFour };
        });
        Assert.True(door2.activeSelf);
        Assert.False(atFour.gameObject.activeSelf);
        Assert.False(loaded.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    static PaintingTrigger Painting(GameObject door, Transform grid, HeibaiqiItem[] items)
    {
        return Make<PaintingTrigger>("painting", p =>
        {
            p.Open = new[] { door };
            p.grid = grid;
            p.itemArray = items;
            // boolArray is the target face for each piece. All three pieces must end heads up.
            p.boolArray = new[] { true, true, true };
            p.backSprite = new Sprite("back");
        });
    }

    /// <summary>
    /// The pieces are placed 100 apart on x, so piece i sits at x = i * 100.
    /// </summary>
    static HeibaiqiItem[] Pieces(params bool[] heads)
    {
        return heads.Select((h, i) =>
        {
            GameObject go = Go("piece");
            go.transform.localPosition = new Vector3(i * 100, 0, 0);
            go.AddComponent<Image>();
            HeibaiqiItem item = go.AddComponent<HeibaiqiItem>();
            item.heads = h;
            return item;
        }).ToArray();
    }

    [Fact]
    public void PaintingFlipsOnMismatchOpensAtOneAndReloadsTheGrid()
    {
        GameObject door = Go("door", false);
        Transform grid = Go("grid", false).transform;
        HeibaiqiItem[] items = Pieces(false, false, true);
        PaintingTrigger painting = Painting(door, grid, items);
        // Piece 0 does not match its target, so pressing it flips it to heads and shows
        // backSprite. The door stays shut.
        painting.OnClick(0);
        Assert.True(items[0].heads);
        Assert.Equal("back", items[0].GetComponent<Image>().sprite.name);
        Assert.False(door.activeSelf);

        // Pressing piece 1 opens the door at once and leaves that piece's heads false. The grid is
        // moved under piece 1 and activated.
        painting.OnClick(1);
        Assert.True(door.activeSelf);
        Assert.False(items[1].heads);
        Assert.Same(items[1].transform, grid.parent);
        Assert.True(grid.gameObject.activeSelf);
        // After the door opens, pressing a piece still flips it.
        painting.OnClick(2);
        Assert.True(items[2].heads);

        GameObject door2 = Go("door", false);
        Transform grid2 = Go("grid", false).transform;
        // A painting with every piece already heads up opens on waking. It also places the grid at
        // piece 1's x of 100.
        Painting(door2, grid2, Pieces(true, true, true));
        Assert.True(door2.activeSelf);
        Assert.True(grid2.gameObject.activeSelf);
        Assert.Equal(100, grid2.position.x);
    }

    static PaintingCloseTrigger Frame(GameObject door, GameObject[] slots)
    {
        return Make<PaintingCloseTrigger>("frame", p =>
        {
            p.Open = new[] { door };
            // IDArray lists the items, and OpenGoArray the slot each one fills, in the same order.
            p.IDArray = new[] { 11, 12, 13 };
            p.OpenGoArray = slots;
        });
    }

    [Fact]
    public void PaintingSlotsFillInOrderOpenOnTheLastAndReload()
    {
        GameObject door = Go("door", false);
        GameObject[] slots = Enumerable.Range(0, 3).Select(i => Go("slot", false)).ToArray();
        PaintingCloseTrigger frame = Frame(door, slots);
        // With items 11 and 13 held, one press fills slots 0 and 1. Slots fill in order rather
        // than by ID, and both held items are used.
        Hold(11);
        Hold(13);
        Click(frame);
        Assert.Equal(new[] { true, true, false }, slots.Select(s => s.activeSelf));
        Assert.False(door.activeSelf);
        Assert.False(Knapsack.Instance.FindItemById(13));
        // Item 12 fills the last slot, and filling it opens the door.
        Hold(12);
        Click(frame);
        Assert.True(slots[2].activeSelf);
        Assert.True(door.activeSelf);

        GameObject door2 = Go("door", false);
        GameObject[] slots2 = Enumerable.Range(0, 3).Select(i => Go("slot", false)).ToArray();
        // A frame with the same name wakes with all its slots filled and its door open.
        Frame(door2, slots2);
        Assert.All(slots2, s => Assert.True(s.activeSelf));
        Assert.True(door2.activeSelf);
    }
}
