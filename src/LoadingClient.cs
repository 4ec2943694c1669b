using UnityEngine;

/// <summary>
/// 로딩 화면 손님: walks in to its waiting point wearing one of the character textures, and leaves
/// by fading out.
/// </summary>
public class LoadingClient : MonoBehaviour
{
    public SpriteAnim _anim;
    public TweenPosition _walkTween;
    public TweenAlpha _fadeTween;

    public void SettingClient(int index)
    {
        _anim._texture = GameData.Instance._staffMN._characterTexture[index];
        _anim.InitTexture();
        _anim.InitAnimation(4);
        _walkTween.ResetToBeginning();
        _walkTween.PlayForward();
    }

    public void QuickRemove()
    {
        _fadeTween.ResetToBeginning();
        _fadeTween.PlayForward();
        Destroy(gameObject, _fadeTween.duration);
    }
}
