/*
 * Labels the button once on start; each click requests a rewarded video and prints the result
 * passed back.
 */
using AppAdvisory.Ads;
using UnityEngine;

public class ButtonShowRewardedVideo : ButtonBase
{
    private void Start()
    {
        SetText("Show Rewarded Video");
    }
    public override void OnClicked()
    {
        AdsManager.instance.ShowRewardedVideo(obj =>
        {
            print("rewarded video success ? ===> " + obj);
        });
    }
}
