/*
 * Tracks one fish on the grill. ResetFish loads a fish type's textures and clears its scores.
 * SwitchAlpha starts two alpha tweens that fade in the grilled-progress sprites across the fresh,
 * medium and well-done phases. ShowBling lights a shining icon when the first tween finishes, and
 * Update hides that icon three seconds later. SettingGrilledFish copies finished values onto the
 * fish, and AllStop pauses or resumes the tweens.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fish : MonoBehaviour
{
    public List<GameObject> _grilledProgressIcon = new List<GameObject>();
    public GameObject _shiningIcon;
    public List<TweenAlpha> _grillAlphaProgress = new List<TweenAlpha>();
    public List<UISprite> _grilledAlphaSprite = new List<UISprite>();

    public List<SpriteAnim> _spriteAnim = new List<SpriteAnim>();

    public SpriteAnim _panAnim;
    public SpriteAnim _fishRotate;

    public int currentParentOvenOrder;

    public int _grade;
    public int _type;
    public int _grilledState;
    public int _frontGrilledState;
    public int _backGrilledState;
    public int _grilledScore;
    public int _price;
    public float _tasteRate;
    public float _microDustRate;
    public int _ovenBonus;
    public int _taste;
    public int _tip;

    public float freshT = 0f;
    public float mediumT = 0f;
    public float welldoneT = 0f;

    public float timer = 0;
    bool grilledFin = false;
    bool blingChk = false;
    /// <summary>
    /// Set once ShowBling is attached, so later SwitchAlpha calls don't attach the callback again.
    /// </summary>
    bool addFunctionChk = false;
    /// <summary>
    /// Armed by SwitchAlpha and cleared by ShowBling, so the icon shows at most once per grilling
    /// run.
    /// </summary>
    bool canOnFinished = false;

    // Use this for initialization
    void Start()
    {
        // Index i here matches index i of _grillAlphaProgress.
        for (int i = 0; i < _grillAlphaProgress.Count; ++i)
            _grilledAlphaSprite.Add(_grillAlphaProgress[i].GetComponent<UISprite>());
    }

    // Update is called once per frame
    void Update()
    {
        // Re-enables the tweens every frame while grilling runs; AllStop(false) clears this flag
        // so they can stay off.
        if (grilledFin)
        {
            for (int i = 0; i < _grillAlphaProgress.Count; ++i)
                _grillAlphaProgress[i].enabled = true;
        }

        if (blingChk)
        {
            timer += Time.deltaTime;

            // timer only advances while the icon is shown, and it is set to zero in SwitchAlpha
            // and here.
            if (timer > 3.0f)
            {
                _shiningIcon.SetActive(false);
                blingChk = false;
                timer = 0;
            }
        }
    }

    public void ResetFish(int type = 1)
    {
        // _type is one-based, while the texture arrays use the zero-based type: type 0 gives _type
        // 1 and reads index 0.
        _type = type + 1;

        _spriteAnim[0]._texture = GameData.Instance._kitchenMN._fishRareTexture[type];
        _spriteAnim[1]._texture = GameData.Instance._kitchenMN._fishMediumTexture[type];
        _spriteAnim[2]._texture = GameData.Instance._kitchenMN._fishWellDoneTexture[type];

        for (int i = 0; i < _spriteAnim.Count; ++i)
            _spriteAnim[i].InitTexture();

        timer = 0;
        _grilledState = 0;
        _tasteRate = 0f;
        _taste = 0;
        _microDustRate = 0f;
        _price = 0;
        grilledFin = false;
        blingChk = false;
        _ovenBonus = 0;
        transform.localScale = new Vector3(1f, 1f, 1f);
        for (int i = 0; i < _spriteAnim.Count; ++i)
            _spriteAnim[i].InitAnimation(1);
        for (int i = 0; i < _grillAlphaProgress.Count; ++i)
            _grillAlphaProgress[i].value = 0f;
    }

    public void SwitchAlpha(float fresh, float medium, float welldone)
    {
        grilledFin = true;

        GameData.Instance._uiMN.ListOrder(_grilledProgressIcon, 100, false);

        _grillAlphaProgress[0].duration = fresh;
        _grillAlphaProgress[0].ResetToBeginning();
        _grillAlphaProgress[0].PlayForward();
        _grillAlphaProgress[0].enabled = true;

        if (!addFunctionChk)
        {
            _grillAlphaProgress[0].AddOnFinished(ShowBling);
            addFunctionChk = true;
        }

        // The second tween waits through the fresh and medium phases: with fresh 5, medium 3 and
        // welldone 4, it starts at 8 seconds and ends at 12.
        _grillAlphaProgress[1].delay = medium + fresh;
        _grillAlphaProgress[1].duration = welldone;
        _grillAlphaProgress[1].ResetToBeginning();
        _grillAlphaProgress[1].PlayForward();
        _grillAlphaProgress[1].enabled = true;

        _shiningIcon.GetComponent<SpriteAnim>().frame = 0.1f;
        _shiningIcon.SetActive(false);

        blingChk = false;
        canOnFinished = true;

        timer = 0;
    }

    public void ShowBling()
    {
        if (canOnFinished)
        {
            blingChk = true;
            _shiningIcon.SetActive(true);
            canOnFinished = false;
        }
    }

    public void SettingGrilledFish(int type, int grilledState, int price, float tasteRate, float microDustRate, float taste = 0f, int ovenBonus = 0)
    {
        _type = type;
        _grilledState = grilledState;
        _price = price;
        _tasteRate = tasteRate;
        _microDustRate = microDustRate;
        _ovenBonus = ovenBonus;
        // With taste 50, tasteRate 0.8 and ovenBonus 5, the result is 40 + 5 = 45; the int cast
        // drops any fraction.
        _taste = (int)(taste * _tasteRate) + ovenBonus;

        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void AllStop(bool direction = false)
    {
        for (int i = 0; i < _grillAlphaProgress.Count; ++i)
        {
            _grillAlphaProgress[i].enabled = direction;
        }
        // Passing false disables the tweens and stops Update from re-enabling them; passing true
        // resumes both.
        grilledFin = direction;
    }
}
