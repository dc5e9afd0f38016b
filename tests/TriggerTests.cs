/*
 * Covers item-locked triggers and the rooms built on them: statues, hearts, the phonograph, the
 * drinking scene and a sliding panel. Each trigger reads its saved key when it wakes. The key is
 * "Trigger" followed by the object's name and its ID. Items are put into the knapsack with Hold,
 * checked with FindItemById and used up by a successful trigger. Clicks go through OnPointerClick,
 * and time moves only through Engine.Run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TriggerTests : RoomTest
{
    static SimpleTrigger Lock(string name, int id, GameObject door)
    {
        return Make<SimpleTrigger>(name, s =>
        {
            s.ID = id;
            s.Open = new[] { door };
        });
    }

    [Fact]
    public void ItemTriggerOpensWithTheHeldItemElseMistakesAndReloads()
    {
        GameObject door = Go("door", false);
        SimpleTrigger trigger = Lock("lock", 5, door);
        bool openSeen = false, mistake = false;
        // The door's state is captured inside the event, which proves the door is already active
        // when OnTriggerOpen fires.
        trigger.OnTriggerOpen += () => openSeen = door.activeSelf;
        trigger.OnTriggerMistake += () => mistake = true;
        // Pressed without item 5 held, the trigger raises OnTriggerMistake and stays shut.
        Click(trigger);
        Assert.True(mistake);
        Assert.False(door.activeSelf);

        Hold(5);
        // With item 5 held, the trigger opens and uses the item up.
        Click(trigger);
        Assert.True(openSeen);
        Assert.False(Knapsack.Instance.FindItemById(5));

        GameObject door2 = Go("door", false);
        // The same name and ID read the saved "Triggerlock5" key, so the door opens on waking.
        Lock("lock", 5, door2);
        Assert.True(door2.activeSelf);
    }

    [Fact]
    public void WithSaveOffNothingIsWrittenOrRead()
    {
        // With save off, the pre-set key is not read and a later open writes nothing.
        GameManager.save = false;
        PlayerPrefs.SetInt("Triggerlock5", 1);
        GameObject door = Go("door", false);
        SimpleTrigger trigger = Lock("lock", 5, door);
        Assert.False(door.activeSelf);

        PlayerPrefs.DeleteAll();
        Hold(5);
        Click(trigger);
        Assert.True(door.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Triggerlock5"));
    }

    [Fact]
    public void UsingAnItemNotHeldChangesNothing()
    {
        Hold(4);
        Knapsack.Instance.SelectItem(4);
        // UserAndDestory with an item that is not held returns false and leaves the items list as
        // {4}. The selected item can still be used.
        Assert.False(Knapsack.Instance.UserAndDestory(3));
        Assert.Equal(new List<int> { 4 }, Knapsack.Instance.items);
        Assert.True(Knapsack.Instance.UserItem(4));
    }

    [Fact]
    public void WellMistakesChangeTheScene()
    {
        // The mistake handler lives on the trigger's own object. Pressing the trigger with no item
        // held changes the scene to its scenesname.
        SimpleTrigger well = Make<SimpleTrigger>("well", s => s.gameObject.AddComponent<OnWellTriggerMistake>().scenesname = "Well");
        Engine.Run(1 / 60f);
        Click(well);
        Assert.Equal("Well", SceneManager.GetActiveScene().name);

        Click(Make<Well_GoNextTrigger>("next", s => s.SceneName = "Deeper"));
        Assert.Equal("Deeper", SceneManager.GetActiveScene().name);
    }

    static StatueTrigger Statue(Transform jawop, Transform jawcl, GameObject rightEyes, GameObject leftEyes)
    {
        return Make<StatueTrigger>("statue", s =>
        {
            s.jawop = jawop;
            s.jawcl = jawcl;
            s.rightOpenEyes = rightEyes;
            s.leftOpenEyes = leftEyes;
            // The eye buttons are item triggers with IDs 1 and 2, each opening its own eye object.
            s.rightEyesButton = Lock("right", 1, rightEyes);
            s.leftEyesButton = Lock("left", 2, leftEyes);
        });
    }

    [Fact]
    public void StatueLowersItsJawOnceBothEyesAreInAndAfterAReload()
    {
        Transform jawop = Go("jawop").transform, jawcl = Go("jawcl").transform;
        GameObject rightEyes = Go("eyes", false), leftEyes = Go("eyes", false);
        StatueTrigger statue = Statue(jawop, jawcl, rightEyes, leftEyes);
        Engine.Run(1 / 60f);
        Hold(1);
        Click(statue.rightEyesButton);
        // With only one eye in, the jaw stays at y 0.
        Engine.Run(3);
        Assert.Equal(0, jawop.localPosition.y);

        Hold(2);
        Click(statue.leftEyesButton);
        // Once both eyes are in, both jaw parts move to y -145 within 2.6 s.
        Engine.Run(2.6f);
        Assert.Equal(-145, jawop.localPosition.y, 3);
        Assert.Equal(-145, jawcl.localPosition.y, 3);

        Transform jawop2 = Go("jawop").transform, jawcl2 = Go("jawcl").transform;
        // A new statue wakes with its eye triggers "right1" and "left2" already saved, so its jaw
        // starts lowered.
        Statue(jawop2, jawcl2, Go("eyes", false), Go("eyes", false));
        Assert.Equal(-145, jawop2.localPosition.y);
        Assert.Equal(-145, jawcl2.localPosition.y);
    }

    [Fact]
    public void TwoHeartsOpenOneSecondAfterBothSiblingsHide()
    {
        SimpleTrigger[] hearts = new SimpleTrigger[2];
        for (int i = 0; i < 2; i++)
        {
            hearts[i] = Make<SimpleTrigger>("heart" + i, s =>
            {
                s.ID = 20 + i;
                // Each heart closes its own object when used, and the hearts wait on those objects
                // being hidden.
                s.Close = new[] { s.gameObject };
            });
        }
        GameObject door = Go("door", false);
        Make<TwoHeartTrigger>("hearts", t =>
        {
            t.st1 = hearts[0];
            t.st2 = hearts[1];
            t.Open = new[] { door };
        });
        Engine.Run(1 / 60f);
        Hold(20);
        Click(hearts[0]);
        Engine.Run(1.1f);
        // One hidden heart is not enough.
        Assert.False(door.activeSelf);
        Hold(21);
        Click(hearts[1]);
        // The door opens between 0.9 s and 1.1 s after the second heart hides.
        Engine.Run(0.9f);
        Assert.False(door.activeSelf);
        Engine.Run(0.2f);
        Assert.True(door.activeSelf);
    }

    [Fact]
    public void PhonographPlaysOneNumberASpriteHalfASecondApart()
    {
        GameObject prefab = Go("num");
        prefab.AddComponent<Image>();
        GameObject wave = Go("wave", false);
        Sprite[] sprites = { new Sprite("3"), new Sprite("1"), new Sprite("4") };
        MusicNumGame music = Make<MusicNumGame>("music", m =>
        {
            m.gameObject.AddComponent<Button>();
            m.numPrefab = prefab;
            m.spriteArray = sprites;
            m.wave = wave;
            m.handle = Go("handle");
        });
        PhonographTrigger phonograph = Make<PhonographTrigger>("phonograph", p =>
        {
            p.ID = 9;
            p.mng = music;
        });
        Engine.Run(1 / 60f);
        Hold(9);
        // With item 9 held, the phonograph starts the tune. The first number is a "num(Clone)"
        // child showing sprites[0], the wave is shown, and the next number follows 0.5 s later.
        Click(phonograph);
        Assert.Equal(1, music.transform.childCount);
        Assert.Same(sprites[0], music.transform.Find("num(Clone)").GetComponent<Image>().sprite);
        Assert.True(wave.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(2, music.transform.childCount);

        // Pressing the music button brings the child count to three within 1.1 s and hides the
        // wave. The numbers are then removed, two remaining after 2.5 s more and none after
        // another second.
        music.GetComponent<Button>().onClick.Invoke();
        Engine.Run(1.1f);
        Assert.Equal(3, music.transform.childCount);
        Assert.False(wave.activeSelf);
        Engine.Run(2.5f);
        Assert.Equal(2, music.transform.childCount);
        Engine.Run(1);
        Assert.Equal(0, music.transform.childCount);
    }

    [Fact]
    public void DrinkingSceneFillsThreeTimesThenOpensAfterTheDrink()
    {
        Dialog.Instance.keys = new[] { "start", "more" };
        Dialog.Instance.lines = new[] { "I am thirsty", "More" };
        Text line = Dialog.Instance.GetComponent<Text>();
        var parts = new Dictionary<string, GameObject>();
        VarTrigger girl = Make<VarTrigger>("girl", v =>
        {
            v.ID = 1033;
            v.startKey = "start";
            v.moreKey = "more";
            // A path ending in "-" is created inactive and any other path active. Missing parts of
            // a path are created as children along the way.
            foreach (string path in new[] { "button", "water", "girl/face-", "girl/blood/knifemask", "girl/clothing", "girl/Hand/hand_water",
                "girl/Hand/hand_cup-", "girl/Hand/hand_half-", "girl/Hand/hand_drank-", "girl/Hand/hand_cup_dry-",
                "girl/Hand/hand_half_dry-", "girl/Hand/hand_drank_dry-", "girl/Hand/cup-", "girl/Hand/cup(full)-" })
            {
                Transform t = v.transform;
                foreach (string part in path.TrimEnd('-').Split('/'))
                {
                    t = t.Find(part) ?? Go(part, true, t).transform;
                }
                t.gameObject.SetActive(!path.EndsWith("-"));
                parts[path.TrimEnd('-')] = t.gameObject;
            }
        });
        Engine.Run(1 / 60f);
        Assert.True(parts["girl/Hand/cup"].activeSelf);
        // The first press hands out item 1033. Pressing again after it is used up shows the
        // "start" line.
        Click(girl);
        Assert.True(Knapsack.Instance.FindItemById(1033));
        Knapsack.Instance.UserAndDestory(1033);
        Click(girl);
        Assert.Equal("I am thirsty", line.text);

        for (int round = 1; round <= 3; round++)
        {
            // Each round starts by holding item 1033. A press then gives item 1036, and in the
            // third round it also hides the clothing.
            Hold(1033);
            Click(girl);
            Assert.True(Knapsack.Instance.FindItemById(1036));
            Assert.Equal(round == 3, !parts["girl/clothing"].activeSelf);
            Click(girl);
            // The cup is back 0.7 s after the second press. In the third round the knife mask is
            // gone too.
            Engine.Run(0.7f);
            Assert.True(parts["girl/Hand/cup"].activeSelf);
            Assert.Equal(round == 3, !parts["girl/blood/knifemask"].activeSelf);
            Click(girl);
            Knapsack.Instance.UserAndDestory(1033);
            Click(girl);
        }
        // After three rounds the "more" line shows, the button is hidden and "Triggergirl1033" is
        // saved.
        Assert.Equal("More", line.text);
        Assert.False(parts["button"].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Triggergirl1033"));
    }

    [Fact]
    public void SlidingPanelOpensSavesAndSlidesOnAClick()
    {
        GameObject door = Go("door", false);
        OnX_bigTriggerOpen panel = Make<OnX_bigTriggerOpen>("panel", p => p.Open = new[] { door });
        Engine.Run(1.1f);
        // The press opens the door and saves under ID 0, then the panel slides to y -1000 within
        // 1.8 s.
        Click(panel);
        Assert.True(door.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Triggerpanel0"));
        Engine.Run(1.8f);
        Assert.Equal(-1000, panel.transform.localPosition.y, 3);
    }
}
