/*
 * Sets the room up while inactive so nothing wakes during wiring, then activates it and replays
 * the command-line cells one at a time, printing every cell's heads flag and the drawer's state
 * after each step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one room: builds the lights-out grid, whose opening shows a drawer,
/// wakes it, and clicks the cells given as row-and-column pairs, running 2 s of frames after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameObject room = new GameObject("Heibaiqi");
        // Kept inactive so the trigger added next gets Awake and OnEnable only when the room is
        // activated below, after Open, sprite and the five rows are assigned.
        room.SetActive(false);
        HeibaiqiTrigger trigger = room.AddComponent<HeibaiqiTrigger>();
        GameObject drawer = new GameObject("drawer");
        // The drawer starts hidden, and Print reports it as shown once something activates it.
        drawer.SetActive(false);
        trigger.Open = new[] { drawer };
        trigger.sprite = new Sprite("blank");
        HeibaiqiItem[][] rows = new HeibaiqiItem[5][];
        for (int r = 0; r < 5; r++)
        {
            rows[r] = new HeibaiqiItem[5];
            for (int c = 0; c < 5; c++)
            {
                GameObject cell = new GameObject("cell" + r + c);
                // Parenting under the room means activating the room also wakes the components on
                // this cell.
                cell.transform.SetParent(room.transform);
                cell.AddComponent<Button>();
                cell.AddComponent<Image>().sprite = new Sprite("blank");
                rows[r][c] = cell.AddComponent<HeibaiqiItem>();
            }
        }
        trigger.ItemRow0 = rows[0];
        trigger.ItemRow1 = rows[1];
        trigger.ItemRow2 = rows[2];
        trigger.ItemRow3 = rows[3];
        trigger.ItemRow4 = rows[4];
        room.SetActive(true);
        // 1/60 s rounds to a single frame, which is enough for each awake script's Start and first
        // Update.
        Engine.Run(1 / 60f);
        Print(rows, drawer);

        foreach (string pair in args)
        {
            // Only two characters that are each a digit from 0 to 4 are accepted: "23" is row 2,
            // column 3, while "5x" or "123" are reported and skipped.
            if (pair.Length != 2 || pair[0] < '0' || pair[0] > '4' || pair[1] < '0' || pair[1] > '4')
            {
                Console.WriteLine("skipped '" + pair + "': a cell is two digits 0-4, row then column");
                continue;
            }
            Console.WriteLine("click " + pair);
            rows[pair[0] - '0'][pair[1] - '0'].GetComponent<Button>().onClick.Invoke();
            Engine.Run(2);
            Print(rows, drawer);
        }
    }

    static void Print(HeibaiqiItem[][] rows, GameObject drawer)
    {
        foreach (HeibaiqiItem[] row in rows)
        {
            Console.WriteLine(string.Join(" ", Array.ConvertAll(row, item => item.heads ? "H" : "T")));
        }
        Console.WriteLine("drawer " + (drawer.activeSelf ? "shown" : "hidden"));
    }
}
