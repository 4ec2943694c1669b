using UnityEngine;

/// <summary>
/// Plays the tweens of a target object. Going forward, the target's TweenPosition runs from where
/// the target stands to _endPos; going back, every tween plays in reverse.
/// </summary>
public class UITween : MonoBehaviour
{
    public Vector3 _endPos;

    public void TweenStart(GameObject target, bool direction = true)
    {
        target.SetActive(true);
        TweenPosition tp = target.GetComponent<TweenPosition>();
        if (tp != null && direction)
        {
            tp.from = target.transform.localPosition;
            tp.to = _endPos;
        }

        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            tween.ResetToBeginning();
            if (direction)
                tween.PlayForward();
            else
                tween.PlayReverse();
            tween.enabled = true;
        }
    }
}
