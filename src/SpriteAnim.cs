/*
 * Plays frame-by-frame sprite animation on a UI2DSprite, switching frames at a fixed interval
 * measured in unscaled time. InitTexture loads the frames from Resources using the assigned
 * texture's name. InitAnimation picks a state and resets the frame cursor. Update then steps
 * either through that state's list of frame indices or through the whole sprite array in order.
 * The shared `order` cursor wraps to zero at the end of whichever sequence is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteAnim : MonoBehaviour
{
	public enum AnimState
	{
		common,
		idle,
		walk,
		happy,
		angry,
		rotate,
		none
	}

	public AnimState _animState;
	public Texture _texture;
	public Sprite[] sprite;
	public UI2DSprite _anim;
	public int order;
	public float frame;
	public List<int> _walkOrder = new List<int> ();
	public List<int> _happyOrder = new List<int> ();
	public List<int> _idleOrder = new List<int> ();
	public List<int> _angryOrder = new List<int> ();
	public List<int> _rotateOrder = new List<int> ();
	private float timer;
	public bool _animStop;

	public SpriteLoadType _spriteLoadType;

	public enum SpriteLoadType
	{
		resources,
		inspectors
	}

	void Start ()
	{
		InitTexture ();
	}

	public void InitTexture ()
	{
		_anim.sprite2D = null;

		if (_texture != null)
			sprite = Resources.LoadAll<Sprite> ("2_Animation/" + _texture.name);

		// Setting timer to frame means the first Update with a positive delta passes the
		// threshold. The first frame is therefore shown at once rather than after a full interval.
		timer = frame;
	}

	void Update ()
	{
		if (!_animStop)
		{
			// Unscaled time keeps the animation running while Time.timeScale is zero or slowed.
			timer += Time.unscaledDeltaTime;

			if (timer > frame)
			{
				switch (_animState)
				{
					case AnimState.idle:

						AnimationLoop (_idleOrder);

						break;

					case AnimState.happy:

						AnimationLoop (_happyOrder);

						break;

					case AnimState.angry:

						AnimationLoop (_angryOrder);

						break;

					case AnimState.walk:

						AnimationLoop (_walkOrder);

						break;

					case AnimState.rotate:

						AnimationLoop (_rotateOrder);

						break;

					case AnimState.common:

						AnimationDefault ();

						break;
				}

				// Resetting to zero drops any leftover time instead of carrying it into the next
				// interval. The none state still resets the timer without touching the sprite.
				timer = 0;
			}
		}
	}

	/// <summary>
	/// `order` indexes orderList, and each entry in orderList indexes the sprite array. Example:
	/// with orderList {3,4,5} and order 2, sprite[5] is shown and order wraps to 0.
	/// </summary>
	public void AnimationLoop (List<int> orderList)
	{
		if (sprite.Length > 0)
		{
			_anim.sprite2D = sprite [orderList [order]];
		}

		if (orderList.Count - 1 > order)
			order++;

		else
			order = 0;
	}

	/// <summary>
	/// Cycles through every loaded sprite in array order, ignoring the per-state lists.
	/// </summary>
	public void AnimationDefault ()
	{
		_anim.sprite2D = sprite [order];

		if (sprite.Length - 1 > order)
			order++;

		else
			order = 0;
	}

	/// <summary>
	/// Maps codes 0–6 to states; any other value leaves the state unchanged but still resets order.
	/// Order is reset first so a shorter new list is not indexed past its end.
	/// </summary>
	public void InitAnimation (int animationState)
	{
		order = 0;

		switch (animationState)
		{
			case 0:
				_animState = AnimState.common;
				break;

			case 1:
				_animState = AnimState.idle;
				break;

			case 2:
				_animState = AnimState.happy;
				break;

			case 3:
				_animState = AnimState.angry;
				break;

			case 4:
				_animState = AnimState.walk;
				break;

			case 5:
				_animState = AnimState.rotate;
				break;

			case 6:
				_animState = AnimState.none;
				break;
		}
	}
}
