/*
 * At start, raises the slide label by a quarter of the gap between screen height and width, scaled
 * into root-panel units, and gives the slide arrows' tween start and end that same height before
 * enabling the tweens.
 */
using UnityEngine;

public class SliderPositionSetUp : MonoBehaviour
{
    public Transform SlideLabel;
    public Transform[] SlideArrows;
    public float RootPanelHeight = 2044f;

    private void Start()
    {
        // On 1920x1080, (1920 - 1080) / 4 = 210 screen pixels, times 2044 / 1920 ≈ 1.065, gives
        // about 223.6 panel units.
        float offsetY = ((float)Screen.height - Screen.width) / 4 * (RootPanelHeight / Screen.height);
        Vector3 pos = SlideLabel.localPosition;
        float halfSlideLabelHeight = SlideLabel.localScale.y / 2f;
        float yPos = offsetY + halfSlideLabelHeight;
        SlideLabel.localPosition = new Vector3(pos.x, yPos, pos.z);

        for(int i = 0; i < SlideArrows.Length; i++)
        {
            TweenPosition tween = SlideArrows[i].GetComponent<TweenPosition>();
            tween.from = new Vector3(tween.from.x, yPos, tween.from.z);
            tween.to = new Vector3(tween.to.x, yPos, tween.to.z);
            tween.enabled = true;
        }
    }
}
