/*
 * A five-by-five tile puzzle. Each button press applies OnClick to the pressed tile and to its
 * in-grid neighbours above, below, left and right. The puzzle opens once every tile's heads is
 * true. Awake optionally loads saved state and then calls Init, which wires the twenty-five
 * buttons and fills the MiniGameItem grid. Each later enable calls Reset, which applies OnClick to
 * every tile whose heads differs from beginboolArray. On a win, input is blocked and OnOpen is
 * invoked after a delay to play clipOpen, open and save.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeibaiqiTrigger : BaseTrigger
{
    public HeibaiqiItem[] ItemRow0;
    public HeibaiqiItem[] ItemRow1;
    public HeibaiqiItem[] ItemRow2;
    public HeibaiqiItem[] ItemRow3;
    public HeibaiqiItem[] ItemRow4;
    public Sprite sprite;
    public AudioClip clipOpen;

    private bool isinit;
    /// <summary>
    /// Init fills this as [row, column] from ItemRow0 to ItemRow4, so each row array needs at least
    /// five entries.
    /// </summary>
    private HeibaiqiItem[,] MiniGameItem = new HeibaiqiItem[5, 5];

    private bool[] headsArray = new bool[5 * 5];
    /// <summary>
    /// Reset compares the tiles against this layout, indexed [row, column] like MiniGameItem.
    /// </summary>
    private bool[,] beginboolArray = new bool[,]
    {
            {true,false,true,true,true },
            {false,true,true,false,true },
            {false,false,false,false,false },
            {true,false,true,true,false },
            {true,true,true,false,true }
    };

    private void Awake()
    {
        if (GameManager.save)
        {
            Load();
        }
        // When saving is on, Load runs before Init, so Init's headsArray snapshot is taken after
        // it.
        Init();
    }

    private void OnEnable()
    {
        // isinit is set only at the end of Init, so Reset never reads an unfilled grid.
        if (!isinit)
        {
            return;
        }
        Reset();
    }

    private void Start()
    {
    }

    private void Reset()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Each mismatching tile gets a single OnClick, and its neighbours are not touched,
                // unlike a player press.
                if (MiniGameItem[i, j].heads != beginboolArray[i, j])
                {
                    MiniGameItem[i, j].OnClick(sprite);
                }
            }
        }
    }

    private void Init()
    {
        for (int i = 0; i < 5; i++)
        {
            // This is a two-digit row-column key, e.g. "31" for row 3, column 1. It is declared
            // inside the loop so each listener captures its own value.
            string str = "0" + i;
            ItemRow0[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        OnClickItem(str);
                    });
            MiniGameItem[0, i] = ItemRow0[i];
        }
        for (int i = 0; i < 5; i++)
        {
            string str = "1" + i;
            ItemRow1[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        OnClickItem(str);
                    });
            MiniGameItem[1, i] = ItemRow1[i];
        }
        for (int i = 0; i < 5; i++)
        {
            string str = "2" + i;
            ItemRow2[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        OnClickItem(str);
                    });
            MiniGameItem[2, i] = ItemRow2[i];
        }
        for (int i = 0; i < 5; i++)
        {
            string str = "3" + i;
            ItemRow3[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        OnClickItem(str);
                    });
            MiniGameItem[3, i] = ItemRow3[i];
        }
        for (int i = 0; i < 5; i++)
        {
            string str = "4" + i;

            ItemRow4[i].gameObject.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        OnClickItem(str);
                    });
            MiniGameItem[4, i] = ItemRow4[i];
        }

        int index = 0;

        // foreach over a 2D array visits row by row, so headsArray[r * 5 + c] holds tile (r, c).
        foreach (var item in MiniGameItem)
        {
            headsArray[index] = item.heads;
            index++;
        }
        isinit = true;
    }

    public void OnClickItem(string str)
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        // Each key digit is a single character, which holds because indices run from 0 to 4.
        int row = int.Parse(str[0].ToString());
        int col = int.Parse(str[1].ToString());

        MiniGameItem[row, col].OnClick(sprite);

        // Edge presses skip off-grid neighbours: pressing "00" touches (0,0), (1,0) and (0,1),
        // while "22" touches five tiles.
        if (0 <= row - 1 && row - 1 <= 4)
        {
            MiniGameItem[row - 1, col].OnClick(sprite);
        }

        if (0 <= row + 1 && row + 1 <= 4)
        {
            MiniGameItem[row + 1, col].OnClick(sprite);
        }

        if (0 <= col - 1 && col - 1 <= 4)
        {
            MiniGameItem[row, col - 1].OnClick(sprite);
        }

        if (0 <= col + 1 && col + 1 <= 4)
        {
            MiniGameItem[row, col + 1].OnClick(sprite);
        }

        if (Check())
        {
            // Input stays blocked for 2 s, which covers the 1.5 s delay before OnOpen. Invoke
            // finds OnOpen by name, so renaming it breaks the call without a compile error.
            BlackMask.Instance.StopInteractable(2f);
            Invoke("OnOpen", 1.5f);
        }
    }

    private bool Check()
    {
        // Returns false at the first tile whose heads is false.
        foreach (var item in MiniGameItem)
        {
            if (!item.heads)
            {
                return false;
            }
        }
        return true;
    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(clipOpen);
        BaseOpen();
        if (GameManager.save)
        {
            Save();
        }
    }
}
