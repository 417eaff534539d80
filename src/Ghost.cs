/*
 * Base for a ghost character on the map grid that keeps a float grid position, a facing and a
 * status, and mirrors changes onto an Avatar and an optional Shadow. Walk sets the position, plays
 * WALK and derives the facing from the movement vector; SetDirection and UpdateDirection turn that
 * facing into the avatar's face and dir letters. Subclasses drive behaviour through the protected
 * status_, Task and ProcessTask, and through the virtual DoAction, OnPause, OnResume, Destroy and
 * IsBusy members.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ghost : IMapObject
{
	protected enum Status_t
	{
		STATUS_NOTHING = 0,
		STATUS_WAIT = 1,
		STATUS_SEARCH_COUNTER = 2,
		STATUS_GOTO_COUNTER = 3,
		STATUS_SEARCH_TABLE = 4,
		STATUS_GOTO_TABLE = 5,
		STATUS_SEARCH_SOMEWHERE = 6,
		STATUS_GOTO_SOMEWHERE = 7,
		STATUS_EAT = 8,
		STATUS_STEP_FORWARD = 9,
		STATUS_GOTO_ENTRANCE = 10,
		STATUS_SEARCH_EXIT = 11,
		STATUS_GOTO_EXIT = 12,
		STATUS_ENTER = 13,
		STATUS_OUT = 14,
		STATUS_SEARCH_FAR = 15,
		STATUS_GOTO_FAR = 16,
		STATUS_APPEAR = 17
	}

	private const int LoopCount = 30;

	protected const string PathRamen1 = "Accessories/delivery_ramen_1";

	protected GhostManager manager_;

	private Sprite sprite_;

	protected Status_t status_;

	protected long lastTime_;

	protected Shadow shadow_;

	protected Path path_;

	protected bool isBusy_;

	/// <summary>
	/// UpdateDirection maps these to avatar letters: 0 gives face L dir F, 1 gives R F, 2 gives L
	/// O, 3 gives R O.
	/// </summary>
	public const int LowerRight = 0;

	public const int LowerLeft = 1;

	public const int UpperLeft = 2;

	public const int UpperRight = 3;

	public Avatar avatar
	{
		get;
		set;
	}

	public Task Task
	{
		get;
		protected set;
	}

	public bool IsReady
	{
		get;
		set;
	}

	public bool IsDead
	{
		get;
		set;
	}

	public float x
	{
		get;
		set;
	}

	public float y
	{
		get;
		set;
	}

	public float OffsetX
	{
		get;
		set;
	}

	public float OffsetY
	{
		get;
		set;
	}

	public float Speed
	{
		get;
		set;
	}

	public int Direction
	{
		get;
		set;
	}

	public float ZIndexOffset
	{
		get;
		set;
	}

	public virtual bool IsBusy
	{
		get
		{
			return isBusy_;
		}
		set
		{
			isBusy_ = value;
		}
	}

	public Field.Point Position
	{
		get
		{
			return new Field.Point(x, y);
		}
	}

	public float Priority
	{
		get
		{
			// Grows with x + y; a ghost at (2, 3) with no offset gives 5.1.
			return x + y + ZIndexOffset + 0.1f;
		}
	}

	public Sprite Sprite
	{
		get
		{
			// Falls back to the avatar's clip the first time and caches it.
			if (sprite_ == null && avatar != null)
			{
				sprite_ = avatar.AvatarClip;
			}
			return sprite_;
		}
	}

	public bool IsAction
	{
		get
		{
			return status_ != Status_t.STATUS_NOTHING;
		}
	}

	public Shadow Shadow
	{
		get
		{
			return shadow_;
		}
	}

	public Ghost(GhostManager manager, Sprite sprite = null)
	{
		manager_ = manager;
		sprite_ = sprite;
		Speed = 1.2f;
		// -1 matches no case in UpdateDirection, so the avatar keeps its facing until the first
		// SetDirection.
		Direction = -1;
		status_ = Status_t.STATUS_NOTHING;
		lastTime_ = APIBase.GetEpochMillsAdjustServer();
		IsReady = true;
	}

	public virtual void Destroy()
	{
		// Removes the sprite's parent rather than the sprite itself, then drops the shadow only if
		// it is ready.
		if (Sprite != null && Sprite.parent != null)
		{
			((Sprite)Sprite.parent).Remove(true, true);
		}
		if (shadow_ != null && shadow_.IsReady)
		{
			shadow_.Destroy();
			shadow_ = null;
		}
		avatar = null;
	}

	public virtual void OnPause()
	{
	}

	public virtual void OnResume()
	{
		// Restamps lastTime_ with the server-adjusted clock, as the constructor does.
		lastTime_ = APIBase.GetEpochMillsAdjustServer();
	}

	public void SetAction(string action)
	{
		if (avatar != null && avatar.CurrentAct != action)
		{
			avatar.Act(action);
			if (shadow_ != null && shadow_.IsReady)
			{
				// The shadow is hidden while sitting or eating and shown for any other action.
				shadow_.Sprite.gameObject.SetActive(action != "SIT" && action != "EAT");
			}
		}
	}

	protected void UpdateDirection()
	{
		if (avatar == null)
		{
			return;
		}
		switch (Direction)
		{
		case 2:
			if (avatar.CurrentFace != "L")
			{
				avatar.SetFace("L");
			}
			if (avatar.CurrentDir != "O")
			{
				avatar.SetDir("O");
			}
			break;
		case 3:
			if (avatar.CurrentFace != "R")
			{
				avatar.SetFace("R");
			}
			if (avatar.CurrentDir != "O")
			{
				avatar.SetDir("O");
			}
			break;
		case 1:
			if (avatar.CurrentFace != "R")
			{
				avatar.SetFace("R");
			}
			if (avatar.CurrentDir != "F")
			{
				avatar.SetDir("F");
			}
			break;
		case 0:
			if (avatar.CurrentFace != "L")
			{
				avatar.SetFace("L");
			}
			if (avatar.CurrentDir != "F")
			{
				avatar.SetDir("F");
			}
			break;
		}
	}

	public virtual void SetDirection(int dir, bool isForce = false)
	{
		if (Direction != dir || isForce)
		{
			Direction = dir;
			UpdateDirection();
		}
	}

	public void SetPosition(float x, float y, bool isForce = false)
	{
		if (this.x != x || this.y != y || isForce)
		{
			this.x = x;
			this.y = y;
			if (avatar != null)
			{
				// OffsetX and OffsetY shift only the avatar; the shadow stays on the raw grid
				// position.
				Vector2 vector = MapPreview.Grid2Position(x, y, 0f);
				avatar.SetXY(vector.x + OffsetX, vector.y + OffsetY);
				if (shadow_ != null && shadow_.IsReady)
				{
					shadow_.X = vector.x;
					shadow_.Y = vector.y;
				}
			}
		}
	}

	public void Kill()
	{
		IsDead = true;
	}

	protected void Walk(Vector2 pos, Vector2 dir)
	{
		SetPosition(pos.x, pos.y);
		SetAction("WALK");
		// Diagonal or zero vectors leave the facing unchanged.
		if (dir.x < 0f && dir.y == 0f)
		{
			SetDirection(2);
		}
		else if (dir.x > 0f && dir.y == 0f)
		{
			SetDirection(0);
		}
		else if (dir.x == 0f && dir.y < 0f)
		{
			SetDirection(3);
		}
		else if (dir.x == 0f && dir.y > 0f)
		{
			SetDirection(1);
		}
	}

	public virtual void DoAction()
	{
		// Flips the clip back if it is mirrored, so subclasses start from an unflipped clip.
		if (avatar.AvatarClip.ScaleX < 0f)
		{
			avatar.AvatarClip.Flip();
		}
	}

	protected bool ProcessTask()
	{
		// Steps the task up to 30 times per call and returns true on the first check that finds it
		// done. A task needing 3 steps is processed 3 times and returns true on the 4th check;
		// otherwise it returns false and resumes on the next call.
		for (int i = 0; i < 30; i++)
		{
			if (!Task.IsDone)
			{
				Task.Process();
				continue;
			}
			return true;
		}
		return false;
	}

	public void AddShadow(Map map, float scale = 1f)
	{
		shadow_ = Shadow.Create(map, scale);
	}
}
