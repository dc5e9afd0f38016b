/*
 * One weight on a balance board. Its height comes from its own weight plus the power at its
 * location in the parent WeightTrigger's powerArray, and its clicks are passed to that trigger.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WeightItem : BaseClick
{
    GameObject item;

    public int weight;
    public int location;

    int power;
    public int high;

    WeightTrigger wt;

    private void Awake()
    {
        wt = GetComponentInParent<WeightTrigger>();
        item = transform.Find("item").gameObject;
    }

    void Start()
    {
        ChangePos();
    }

    public void Blacken()
    {
        item.GetComponent<Image>().color = Color.black;
    }

    private void Whiten()
    {
        item.GetComponent<Image>().color = Color.white;
    }

    protected override void OnClick()
    {
        wt.OnClick(this);
    }

    public void ChangePos()
    {
        Whiten();
        // E.g. power 3 and weight 4 give 1, so high is 1 and the target y is 80. Clamping keeps y
        // between -10 and 110, and high 0 gives y 50, which WeightTrigger's Check requires.
        int num = GetPower() + weight - 6;
        num = Mathf.Clamp(num, -2, 2);
        high = num;
        float y = 50 + num * 30;
        transform.DOLocalMoveY(y, 0.5f);
    }

    private int GetPower()
    {
        return wt.powerArray[location];
    }
}
