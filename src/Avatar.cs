/*
 * Builds and animates a layered character from separately loaded part sprites. Create passes the
 * part URLs to an AvatarLoader, and OnLoaded then gathers the parts, adds an accessory layer,
 * detects mirrored parts, hooks a per-frame handler and starts walking front-on, facing right.
 * Each tick DoAvatarEnterFrame picks one animated frame sprite to time the cycle. At its end the
 * handler restarts or stops the action through Play, which sends every part to the current
 * direction/action label; the next tick DoOnSWFEnterFrame and StopSub drive that label's children.
 * Change swaps one part at runtime by part number, and a blocker stays up while loads are pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NetLog;

public class Avatar 
{
	/// <summary>
	/// Created on the first Create call; reports WIDTH and HEIGHT multiplied by the current Scale.
	/// </summary>
	public DisplayObject.ISizeProvider AvatarSizeProvider { get; private set; }

	/// <summary>
	/// Fixed layout box; SetLT uses HEIGHT and HALF_WIDTH (50) to turn a top-left point into the
	/// bottom-centre anchor used by SetXY.
	/// </summary>
	public const int WIDTH = 100;
	public const int HEIGHT = 140;
	public const int HALF_WIDTH = WIDTH / 2;

	/// <summary>
	/// Part numbers as returned by AvatarLoader.GetNumber and GetPartNo; the face range runs 10 to
	/// 17.
	/// </summary>
	public const int PART_HEAD 			= 10;
	public const int PART_FRONT_HEAR 	= 11;
	public const int PART_BACK_HEAR 	= 12;
	public const int PART_BROW 			= 13;
	public const int PART_EYE 			= 14;
	public const int PART_NOSE 			= 15;
	public const int PART_MOUTH 		= 16;
	public const int PART_MAKE			= 17;

	public const int PART_UPPER			= 80;	// 上半身
	public const int PART_LOWER 		= 90;	// 下半身

	//顔パーツ
	public const int PART_FACE_FIRST 	= PART_HEAD;
	public const int PART_FACE_LAST 	= PART_MAKE;

	public const string ACT_STAND 	= "STAND";
	public const string ACT_WALK 	= "WALK";
	public const string ACT_SIT 	= "SIT";
	public const string ACT_EAT 	= "EAT";
	public const string ACT_COOK 	= "COOK";

	public const string DIR_FRONT 	= "F"; 
	public const string DIR_BACK 	= "O";

	public const string FACE_LEFT 	= "L";
	public const string FACE_RIGHT 	= "R";

	public const string SEPARATOR 	= "_";
	public const string REVERSE_SUFFIX = "_R";

	/// <summary>
	/// Collected in REVERSE_AVATAR_TOP_NUMS; CheckReverse matches URLs with its own pattern, which
	/// lists only 68 and 8.
	/// </summary>
	public const string REVERSE_AVATAR_NEED_SETFACE_NUM		= "68"; //反転して設定するのにsetFace必要
	public const string REVERSE_AVATAR_NOT_NEED_SETFACE_NUM	= "69";	//反転して設定するのにsetFace不要
	public const string REVERSE_AVATAR_PARTS_NEED_SETFACE_NUM = "8"; //反転して設定するパーツ自体の

	/// <summary>
	/// With AvatarFrame.Start at 1, COOK jumps from frame 39 to 40 each cycle.
	/// </summary>
	private const int CCookRepeatFrame = 38;

	public static string[] 		REVERSE_AVATAR_TOP_NUMS = {REVERSE_AVATAR_PARTS_NEED_SETFACE_NUM, REVERSE_AVATAR_NEED_SETFACE_NUM, REVERSE_AVATAR_NOT_NEED_SETFACE_NUM};

	/// <summary>
	/// name is searched for in a part URL by CheckIlligal; offset is the extra vertical shift
	/// DoChangeReady applies when that part is swapped in.
	/// </summary>
	public struct IlligalAvatarInfo
	{
		public string name;
		public int offset;

		public static IlligalAvatarInfo New(string iName, int iOffset)
		{
			IlligalAvatarInfo info;
			info.name = iName;
			info.offset = iOffset;
			return info;
		}
	}

	//一部アバターパーツの位置ズレあり
	//04700_10_3_1
	//04700_11_3_1
	//04701_10_3_1
	//04701_11_3_1
	public static IlligalAvatarInfo[] ILLIGAL_AVATAR_PARTS = { IlligalAvatarInfo.New("04700_10", 0),
																IlligalAvatarInfo.New("04700_11", -5),
																IlligalAvatarInfo.New("04701_10", 0),
																IlligalAvatarInfo.New("04701_11", -5)
															 };

	#region Static

	/// <summary>
	/// Platform suffixes are prepended, so iOS gives ".iphone.unity3d"; if both flags were set the
	/// result would be ".android.iphone.unity3d".
	/// </summary>
	public static string GetExt()
	{
		string ext = ".unity3d";
		if(APIBase.EXEC_ON_IOS)
		{
			ext = ".iphone" + ext;
		}

		if(APIBase.EXEC_ON_ANDROID)
		{
			ext = ".android" + ext;
		}
		return ext;
	}

	/// <summary>
	/// Frame range of one part sprite, 1-based: an 18-frame sprite gives Start 1, End 18, Length
	/// 18.
	/// </summary>
	public struct AvatarFrame
	{
		private Sprite part;

		public AvatarFrame(Sprite iAvatar, Sprite iPart) : this()
		{
			part = iPart;

			Start = 0;
			End = 0;
			Length = -1;
			Calc();
		}

		public int Start { get; private set; }
		public int End { get; private set; }
		public int Length { get; private set; }

		private void Calc()
		{
			Start = 1;
			End = part.TotalFrames;
			Length = End - Start + 1;
		}
	}
	
	/// <summary>
	/// Takes the file name between the last '/' and the first occurrence of the extension, keeps
	/// its last 9 characters and strips underscores. "x/avatar_1_12345_123.unity3d" gives
	/// "12345_123", then "12345123". A name shorter than 9 characters makes Substring throw, and
	/// the catch returns empty.
	/// </summary>
	public static string GetPartId(string iUrl)
	{
		string ret = string.Empty;
		string ext = GetExt();
		int posB = iUrl.LastIndexOf('/');
		int posE = iUrl.IndexOf(ext);
		if (posB > -1 && posE > -1)
		{
			try
			{
				ret = iUrl.Substring(posB + 1, posE - posB - 1);
				ret = ret.Substring(ret.Length - 9);
				ret = ret.Replace(SEPARATOR, string.Empty);
			}
			catch
			{
				ret = string.Empty;
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns the last two digits of the part id: "12345123" gives 23. An id of two characters or
	/// fewer, or non-numeric digits, yields iDefValue.
	/// </summary>
	public static int GetPartNo(string iUrl, int iDefValue = -1)
	{
		int ret = iDefValue;
		string pid = GetPartId(iUrl);
		int pidLength = pid.Length;
		// TryParse writes 0 into ret on failure, so the default has to be restored here.
		if (pidLength > 2 && int.TryParse(pid.Substring(pidLength - 2, 2), out ret) == false)
		{
			ret = iDefValue;
		}
		return ret;
	}

	/// <summary>
	/// Left-pads with zeros: ("7", 3) gives "007"; longer strings come back unchanged.
	/// </summary>
	public static string AddZero(string iStr, int iCount)
	{
		while (iStr.Length < iCount)
		{
			iStr = '0' + iStr;
		}
		return iStr;
	}

	#endregion

	#region PartsSorter
	
	/// <summary>
	/// Orders URLs by part number; URLs without a parsable number get -1 and sort first.
	/// </summary>
	public class PartsSorter : IComparer<string>
	{
		public int Compare(string i1, string i2)
		{
			int no1 = GetPartNo(i1);
			int no2 = GetPartNo(i2);
			
			if (no1 == no2)
			{
				return 0;
			}
			return no1 <= no2 ? -1 : 1;
		}
	}

	#endregion
	
	//--------------------------------

	private Sprite FAvatar;
	/// <summary>
	/// Empty sprite created next to the avatar at a higher depth; SetXY moves it together with the
	/// avatar.
	/// </summary>
	private Sprite FAccessoryBase;

	private Sprite FEye;

	private OnReady FOnReady;
	
	/// <summary>
	/// Time.time at which the next blink may start; float.MaxValue while a blink is playing.
	/// </summary>
	private float FEyeInterval;
	private bool FReady;
	private string FCurrentAct;
	private string FCurrentDir;
	private string FCurrentFace;

	/// <summary>
	/// Frame that StopSub sends part children to; below 1 means "hold on the last frame" (set by
	/// Stop).
	/// </summary>
	private int FPlayFrame;

	/// <summary>
	/// FOldFrame stops the end-of-cycle logic from running twice on the same frame; FIsLast
	/// remembers that the last tick was on the final frame.
	/// </summary>
	private int FOldFrame;
	private bool FIsLast;

	private float FScale;
	private int FMargin;

	private bool FReverseFace;
	private bool FReverse;

	/// <summary>
	/// Loaded parts in order; Change replaces entries in place and GetPartsIDs/GetPartsURLs read
	/// them.
	/// </summary>
	private List<Sprite> FParts;
	private Sprite FComponent;
	/// <summary>
	/// Pending Change loads; CountCheck hides the blocker when this drops back to 0.
	/// </summary>
	private int loadingCount;
	private Dictionary<string, object> FData = new Dictionary<string, object>();
	
	public delegate void OnReady(Avatar iAvatar, bool iSuccess);

    /*!
     * @brief      アバターを作成する(Component用)。
     *             Sprite用の Create() が使用可能になったため廃止する。
     *
     * @param  [in]    iComponent  Spriteの作成先として使用するComponent
     * @param  [in]    iUrls       アバターの作成に使うパーツのURLリスト
     * @param  [in]    iOnReady    アバター作成完了時に呼び出されるコールバック
    */
    [System.Obsolete("\"Avatar.Create with Component\" is Deprecated. use \"with Sprite\"")]
	public void Create(Component iComponent, List<string> iUrls, OnReady iOnReady)
	{
		FComponent = null;
		FScale = 1f;

		if (AvatarSizeProvider == null)
		{
			AvatarSizeProvider = new AvatarSizeProviderImpl(this);
		}

		FParts = new List<Sprite>();
		FOnReady = iOnReady;
		new AvatarLoader(this, FComponent, iUrls, false, new AvatarLoader.OnLoaded(OnLoaded));
	}

	/*!
     * @brief      アバターを作成する(Sprite用)。
     *             指定されたスプライトに対して、背景からアバター作成を行う。
     *
     * @param  [in]    iComponent  Spriteの作成先として使用するスプライト
     * @param  [in]    iUrls       アバターの作成に使うパーツのURLリスト
     * @param  [in]    iOnReady    アバター作成完了時に呼び出されるコールバック
     * @param  [in]    iScale      アバターのスケール（デフォルト値：1）
     * @param  [in]    iMargin     アバターの描画位置のズレ（垂直方向）（デフォルト値：0）
    */
    public void Create(Sprite iComponent, List<string> iUrls, OnReady iOnReady, float iScale = 1f, int iMargin = 0)
	{
		// The loader instance is not stored; its result arrives through OnLoaded.
		FComponent = iComponent;
		FScale = iScale;
		FMargin = iMargin;

		if (AvatarSizeProvider == null)
		{
			AvatarSizeProvider = new AvatarSizeProviderImpl(this);
		}

		FParts = new List<Sprite>();
		FOnReady = iOnReady;
		new AvatarLoader(this, FComponent, iUrls, false, new AvatarLoader.OnLoaded(OnLoaded));
	}

	public GameObject Parent
	{
		get { return FComponent.gameObject; }
	}

	/// <summary>
	/// Treats zero as "not given" and returns the default instead.
	/// </summary>
	public int GetSpeedValue(int iValue, int iDefValue)
	{
		if (iValue == 0)
		{
			return iDefValue;
		}
		return iValue;
	}
	
	/// <summary>
	/// Recurses through child sprites; those still before frame 5 are rewound to frame 1, later
	/// ones freeze where they are.
	/// </summary>
	public void StopAll(Sprite iMC)
	{
		if(iMC == null)
		{
			return;
		}

		if (iMC.CurrentFrame < 5) 
		{
			iMC.GotoAndStop(1);
		}
		else
		{
			iMC.Stop();
		}
		
		for(int i = 0, max = iMC.NumChildren; i < max; i++)
		{
			Sprite sp = (iMC.GetChildAt(i) as Sprite);
			if(sp != null)
			{
				StopAll(sp);
			}
		}
	}

	private void OnLoaded(AvatarLoader iLoader, bool iSuccess)
	{
		// Set before the success check, so Ready is true even after a failed load.
		FReady = true;
		
		FOldFrame = -1;
		FIsLast = false;

		if(iSuccess == false)
		{
			FOnReady(this, iSuccess);
			return;
		}

		FAvatar = iLoader.AvatarBase;
		// Without a parent there is nowhere to create AccessoryBase, so the callback receives a
		// null avatar.
		if(FAvatar == null || FAvatar.parent == null || FAvatar.parent.gameObject == null)
		{
			Log.w(new object[]{"Avatar.OnLoaded"});
			if(FOnReady != null)
			{
				FOnReady(null, false);
			}
			return;
		}

		FParts.Clear();
		foreach(Sprite spr in iLoader.Sprites)
		{
			FParts.Add(spr);
		}
	
		FAccessoryBase = Sprite.Create(FAvatar.parent as Sprite, FAvatar.GetNextHighestDepth(), string.Empty);
		FAccessoryBase.name = "AccessoryBase";
		FAccessoryBase.transform.localScale = Vector3.one;
		FAccessoryBase.transform.localPosition = Vector3.zero;
		
		// CheckReverse resets both flags on each call, so the loop ends with FReverse true at the
		// first mirrored part, or false if none matched.
		for(int i = 0; i < iLoader.Sprites.Count; i++)
		{
			if (CheckReverse(iLoader.Sprites[i]) == true)
			{
				break;
			}
		}
		
		FAvatar.OnEnterFrame = DoAvatarEnterFrame;
		
		CalcScale();
		
		// FCurrentFace is cleared after SetActDir so SetFace sees a change and applies the mirror
		// and Play(1).
		SetActDir(ACT_WALK, DIR_FRONT);
		FCurrentFace = string.Empty;
		SetFace(FACE_RIGHT);
		
		if (FOnReady != null)
		{
			FOnReady(this, iSuccess);
		}
	}

	/// <summary>
	/// Searches for one frame sprite to time the whole avatar: the first non-extra part child with
	/// 18 frames while walking, or more than one frame otherwise. When no child matches, frame is
	/// left as the last child examined, so a part whose last child is a Sprite still ends the
	/// search.
	/// </summary>
	private void DoAvatarEnterFrame(Sprite sprite)
	{
		if ( FAvatar.NumChildren < 1) 
		{
			return;
		}
		
		Sprite part = null;
		Sprite frame = null;
		
		int i;
		int j;
		int k;
		for (i = 0; i < FAvatar.NumChildren; i++) 
		{
			part = FAvatar.Children[i] as Sprite;
			if (part == null)
			{
				continue;
			}
			
			// extra partsだったら無視する
			bool needContinue = false;
			for (k = 0; k < FExtraParts.Count; k++)
			{
				ExtraPart extra = FExtraParts[k];
				if (extra.sprite == part)
				{
					needContinue = true;
					break;
				}
			}
			
			if (needContinue == true)
			{
				continue;
			}
			
			frame = null;
			for (j = 0; j < part.NumChildren; j++) 
			{
				frame = part.Children[j] as Sprite;
				if (FCurrentAct == ACT_WALK)
				{
					if (frame != null && frame.TotalFrames == 18)
					{
						break;
					}
				}
				else if (frame != null && frame.TotalFrames > 1)
				{
					break;
				}
			}
			
			if (frame != null)
			{
				break;
			}
		}
		
		if (frame == null)
		{
			return;
		}
		
		// 顔を更新する
		CheckEye();
		
		int current = frame.CurrentFrame;
		
		AvatarFrame range = new AvatarFrame(FAvatar, frame);
		
		// 残りのフレームが無いかどうか
		bool isEnd = current >= range.End;
		
		// テーブルのところに料理を出すフレーム
		int repeatFrame = range.Start + CCookRepeatFrame;
		
		// Detects a wrap: the last tick was on the final frame and the sprite has looped back.
		// That tick is treated as the end, e.g. walking 18 → 1 is handled as frame 18 so the
		// restart below still fires.
		if (FIsLast && current < range.End)
		{
			FIsLast = false;
			FOldFrame = -1;
			current = range.End;
			isEnd = true;
		}
		else
		{
			FIsLast = isEnd;
		}
		
		if (FOldFrame == current)
		{
			return;
		}
		
		FOldFrame = current;
		
		// STAND and COOK restart at 1, WALK at 4, EAT at 5; SIT freezes on the last frame via
		// Stop.
		switch (FCurrentAct)
		{
		case ACT_STAND:
			if (isEnd)
			{
				Play(1);
			}
			break;
		case ACT_WALK:
			if (isEnd)
			{
				Play(4);
			}
			break;
		case ACT_SIT:
			if (isEnd)
			{
				Stop(part);
			}
			break;
		case ACT_EAT:
			if (isEnd)
			{
				Play(5);
			}
			break;
		case ACT_COOK:
			if (isEnd)
			{
				Play(1);
			}
			else if (current == repeatFrame)
			{
				Play(repeatFrame + 1);
			}
			break;
		}
	}
	
	/// <summary>
	/// Drops FEye once it has been detached or its parent access throws. It then looks for a new
	/// eye, either in a part numbered PART_EYE or in a child named "e" of a part with more than one
	/// child.
	/// </summary>
	private void CheckEye()
	{
		Sprite faceParts = null;
		Sprite face = null;
		
		int length = FAvatar.NumChildren;
		
		if (FEye != null)
		{
			//Eye は顔パーツができるごとに破棄される問題がある..
			//だが 2013/10/13 rev.165704の編集で変なエラーが出て落ち安くなったので#try #catchを付けて対応..　
			try
			{
				DisplayObject parent = FEye.parent;
				if (parent == null)
				{
					FreeEye();
				}
			}
			catch
			{
				FreeEye();
			}
		}
		
		if (FEye != null || length < 1)
		{
			return;
		}

		for(int i = 0, max = length; i < max; i++)
		{
			faceParts = FAvatar.GetChildAt(i) as Sprite;
			if(faceParts == null)
			{
				continue;
			}
			//顔があった
			if (AvatarLoader.GetNumber(faceParts.Url) == PART_EYE && GetEye(faceParts) == true)
			{
				break;
			}
			else if (faceParts.NumChildren > 1)
			{
				face = null;
				for (int j = faceParts.NumChildren, k = 0; k < j; k++)
				{
					face = faceParts.GetChildAt(k) as Sprite;
					if (face != null && GetEye(face.FindChildByName("e") as Sprite) == true)
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Gives e.g. "F_WALK", or "F_WALK_R" when Reversing and a reversed label is requested.
	/// </summary>
	private string GetActLabel(string iDir, string iAct, bool iNeedReverse)
	{
		string label = iDir + SEPARATOR + iAct;
		if(Reversing == true)
		{
			if (iNeedReverse == true)
			{
				label += REVERSE_SUFFIX;
			}
		}
		return label;
	}

	private string GetCurrentActLabel(bool iNeedReverse = true)
	{
		return GetActLabel(FCurrentDir, FCurrentAct, iNeedReverse);
	}

	/// <summary>
	/// Sends each child part to the current label, falling back to the non-reversed label; parts
	/// with neither are hidden and stopped. Each part also gets DoOnSWFEnterFrame, which does the
	/// actual frame driving on the next tick.
	/// </summary>
	private void Play(int iFrame)
	{
		if(FAvatar == null)
		{
			return;
		}

		FPlayFrame = iFrame;
		
		for(int i = 0, max = FAvatar.NumChildren; i < max; i++)
		{
			Sprite sp = (FAvatar.GetChildAt(i) as Sprite);
			if (sp == null)
			{
				continue;
			}
			
			sp.OnEnterFrame = DoOnSWFEnterFrame;
			
			string label = GetCurrentActLabel();
			if (sp.HasLabel(label) == true)
			{
				sp.GotoAndStop(label);
			}
			else
			{
				label = GetCurrentActLabel(false);
				if (sp.HasLabel(label) == true)
				{
					sp.GotoAndStop(label);
				}
				else
				{
					//見えなくしてみる
					sp.Visible = false;
					sp.Stop();
				}
			}
		}
	}

	/// <summary>
	/// Runs once per part: it restores Z order for parts with two or more children and clears their
	/// first two children's handlers, then lets StopSub drive the part and remove this handler.
	/// </summary>
	private void DoOnSWFEnterFrame(Sprite sprite)
	{
		if(FAvatar.NumChildren > 1)
		{
			for(int i = 0, max = FAvatar.NumChildren; i < max; i++)
			{
				Sprite part = (FAvatar.GetChildAt(i) as Sprite);
				
				if (part.NumChildren < 2)
				{
					continue;
				}
				
				AvatarLoader.SetZByPartNumber(FAvatar.ZIndex, part);
				
				Sprite a = part.GetChildAt(0) as Sprite;
				Sprite b = part.GetChildAt(1) as Sprite;
				
				if(a != null)
				{
					a.OnEnterFrame = null;
				}
				
				if(b != null)
				{
					b.OnEnterFrame = null;
				}
			}
		}

		StopSub(sprite);
	}

	/// <summary>
	/// Play(-1) makes FPlayFrame negative, so StopSub sends children to their last frame instead of
	/// playing.
	/// </summary>
	private void Stop(Sprite iMC)
	{
		if(iMC == null)
		{
			return;
		}
		
		Play(-1);
		
		StopSub(iMC);
	}

	/// <summary>
	/// Equality that ignores one "_R" suffix on either side: "F_SIT" matches "F_SIT_R".
	/// </summary>
	private bool CompareLabel(string a, string b)
	{
		return (a == b || a + REVERSE_SUFFIX == b || a == b + REVERSE_SUFFIX);
	}

	private void StopSub(Sprite iMC)
	{
		bool isA = FPlayFrame < 1;
		iMC.OnEnterFrame = null;
		
		// Acts only when the part sits on the current action's label (mirrored or not) and has
		// children.
		if(iMC == null || CompareLabel(iMC.CurrentLabel, GetCurrentActLabel()) == false || iMC.NumChildren < 1)
		{
			return;
		}
		
		Sprite sp;
		int i;
		for(i = 0; i < iMC.NumChildren; i++)
		{
			sp = (iMC.GetChildAt(i) as Sprite);
			if(sp != null) 
			{
				if (isA == true)
				{
					sp.OnEnterFrame = DoOnPartEnterFrame;
					sp.GotoAndStop(sp.TotalFrames);
				}
				else
				{
					// Re-shows a part that Play hid, but only in the playing branch.
					if (iMC.Visible == false)
					{
						iMC.Visible = true;
					}
					if (sp.CurrentFrame != FPlayFrame) 
					{
						sp.GotoAndPlay(FPlayFrame);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Pins a child to its last frame after one tick, then tries it as the eye source.
	/// </summary>
	private void DoOnPartEnterFrame(Sprite sprite)
	{
		if(sprite != null && sprite.CurrentFrame != sprite.TotalFrames)
		{
			sprite.GotoAndStop(sprite.TotalFrames);
			sprite.OnEnterFrame = null;
			
			GetEye(sprite);
		}
	}

	/// <summary>
	/// Only while facing front. It descends at most 20 levels, following the first child not named
	/// "c"; g is tested only for null, so when every child is named "c" the last one is still
	/// followed. The first level with no child sprite becomes the eye if it has more than one
	/// frame.
	/// </summary>
	private bool GetEye(Sprite iMC)
	{
		bool ret = false;
		
		if (iMC != null && FEye == null && FCurrentDir == DIR_FRONT)
		{
			Sprite face = iMC;
			Sprite g = null;
			int count = 0;
			while(count++ < 20)
			{
				g = null;
				for (int i = 0; i < face.NumChildren; i++)
				{
					g = face.GetChildAt(i) as Sprite;
					if (g != null && g.Name != "c")
					{
						break;
					}
				}
				
				if (g is Sprite == true)
				{
					face = g;
				}
				else
				{
					if (face.TotalFrames > 1)
					{
						FEye = face;
						
						if(FEye != null)
						{
							FEye.OnEnterFrame = DoEyeEnterFrame;
							FEye.Stop();
						}
						
						CalcEyeInterval();
						ret = true;
					}
					break;
				}
			}
		}
		return ret;
	}
	
	private void CalcEyeInterval()
	{
		// Floor(Range(0, 2)) is 0 or 1 unless Range returns exactly 2, so the next blink is
		// usually 2, 3 or 4 seconds ahead.
		int sign = (Random.Range(0, 1f) > 0.5) ? 1 : -1;
		FEyeInterval = Time.time + (3f + sign * Mathf.Floor(Random.Range(0, 2f)));
	}
	
	/// <summary>
	/// Plays one blink when due, blocks new starts with MaxValue, and schedules the next blink once
	/// the last frame is reached.
	/// </summary>
	private void DoEyeEnterFrame(Sprite Eye)
	{
		if (Eye.TotalFrames == 1)
		{
			return;
		}
		
		if(Eye.CurrentFrame == Eye.TotalFrames)
		{
			CalcEyeInterval();
			Eye.GotoAndStop(1);
		}
		else if (Time.time > FEyeInterval)
		{
			FEyeInterval = float.MaxValue;
			Eye.GotoAndPlay(1);
		}
	}

	private void FreeEye()
	{
		if(FEye != null)
		{
			FEye.OnEnterFrame = null;
		}
		FEye = null;
	}

	public void Act(string iAction)
	{
		SetActDir(iAction, FCurrentDir);
	}

	public void SetDir(string iDir)
	{
		SetActDir(FCurrentAct, iDir);
	}

	/// <summary>
	/// Mirroring sets ScaleX to ±1 first; CalcScale then reapplies FScale with that sign, e.g.
	/// scale 0.8 facing left gives -0.8. Each CheckReverse call sets FReverseFace to true.
	/// </summary>
	public void SetFace(string iFace)
	{
		if (FCurrentFace != iFace)
		{
			FCurrentFace = iFace;
			
			if (FReverseFace == true)
			{
				switch (iFace)
				{
				case FACE_LEFT:
					FAvatar.ScaleX = -1f;
					break;
				case FACE_RIGHT:
					FAvatar.ScaleX = 1f;
					break;
				}
			}
			
			FOldFrame = -1;
			FIsLast = false;
			FreeEye();
			Play(1);
		}
		CalcScale();
	}

	public string GetFace()
	{
		return FCurrentFace;
	}

	public void SetActDir(string iAction, string iDir)
	{
		string old = FCurrentDir;
		FCurrentAct = iAction;
		FCurrentDir = iDir;

		FOldFrame = -1;
		FIsLast = false;
		FreeEye();

		// Extra parts go behind when facing back and in front otherwise, so they must be
		// reattached when the direction changes.
		if (old != iDir)
		{
			RettachExtraParts();
		}

		Play(1);
	}
	
	public bool Ready { get { return FReady; } }

	public string CurrentAct { get { return FCurrentAct; } }
	public string CurrentDir { get { return FCurrentDir; } }
	public string CurrentFace { get { return FCurrentFace; } }

	public void Show()
	{
		FAvatar.Visible = true;
	}

	public void Hide()
	{
		FAvatar.Visible = false;
	}

	public float Width { get { return Avatar.WIDTH; } }
	public float Height { get { return Avatar.HEIGHT; } }

	public float X
	{
		get { return FAvatar.X; }
		// SetXY subtracts FMargin, so adding it here leaves the stored Y unchanged.
		set { SetXY(value, FAvatar.Y + FMargin); }
	}

	public float Y
	{
		get { return FAvatar.Y; }
		set { SetXY(FAvatar.X, value); }
	}

	public float Scale
	{
		get { return FScale; }
		set
		{
			FScale = value;
			CalcScale();
		}
	}

	public int Margin
	{
		get { return FMargin; }
		set
		{
			// Recovers the margin-free Y before switching margins: Y 90 with margin 10 gives 100;
			// a new margin of 20 then stores 80.
			float y = FAvatar.Y + FMargin;
			FMargin = value;
			SetXY(FAvatar.X, y);
		}
	}
	
	public void SetXY(float iX, float iY)
	{
		FAvatar.X = iX;
		FAvatar.Y = iY - FMargin;
		
		FAccessoryBase.X = iX;
		FAccessoryBase.Y = iY - FMargin;
		
		CalcZIndex();
	}

	/// <summary>
	/// (0, 0) becomes the anchor (50, 140).
	/// </summary>
	public void SetLT(float iLeft, float iTop)
	{
		SetXY(iLeft + HALF_WIDTH, iTop + HEIGHT);
	}

	private void CalcZIndex()
	{
	}

	private void CalcScale()
	{
		// Keeps the mirror sign from SetFace while applying the scale.
		FAvatar.ScaleX = FScale * Mathf.Sign(FAvatar.ScaleX);
		FAvatar.ScaleY = FScale;
	}

	public int ZIndex
	{
		get { return FAvatar.ZIndex; }
	}
	
	public int ZIndexOffset
	{
		get { return FAvatar.ZIndexOffset; }
		set
		{
			FAvatar.ZIndexOffset = value;
			CalcZIndex();
		}
	}

	/// <summary>
	/// Also tracked in FParts so Change and the part queries see it.
	/// </summary>
	public void AddChild(Sprite iSprite)
	{
		FParts.Add(iSprite);
		FAvatar.AddChild(iSprite);
	}

	public void AddChildAt(int iIndex, Sprite iSprite)
	{
		FParts.Add(iSprite);
		FAvatar.AddChildAt(iIndex, iSprite);
	}

	public void RemoveAllChildren()
	{
		FAvatar.RemoveAllChildren(true, true);
	}

	public void Change(string iURL)
	{
		Disabler.Show(true, true);
		loadingCount++;
		// Each call shows the blocker and adds one to the pending count; DoChangeReady calls
		// CountCheck on every path.
		SWFLoader.LoadSWF(FAvatar, iURL, DoChangeReady, string.Empty, 1);
	}

	public void CountCheck()
	{
		loadingCount--;
		// Every Change increments the count and every handled reply decrements it. The blocker
		// hides only when all loads have finished. Early returns in DoChangeReady also
		// decrement it.
		if(loadingCount == 0)
		{
			Disabler.Hide();
		}
	}

	/// <summary>
	/// Mirrored parts are those whose number right after the URL prefix starts with 68 or 8, in one
	/// of four URL layouts.
	/// </summary>
	private bool CheckReverse(Sprite iSprite)
	{
		FReverse = false;
		FReverseFace = true;
		
		if (System.Text.RegularExpressions.Regex.IsMatch(iSprite.Url, @".+/avatar_[0-9]+_(68|8)[0-9]+_[0-9]+\..+") ||
			System.Text.RegularExpressions.Regex.IsMatch(iSprite.Url, @".+/avatar_labor_(68|8)[0-9]+\..+") ||
			System.Text.RegularExpressions.Regex.IsMatch(iSprite.Url, @".+/avatar_npc_(68|8)[0-9]+\..+") ||
			System.Text.RegularExpressions.Regex.IsMatch(iSprite.Url, @".+/imagedata_boss_avatar_(68|8)[0-9]+_[0-9]\..+"))
		{
			FReverse = true;
			FReverseFace = true;
		}

		return FReverse;
	}

	//一部アバターパーツの位置ズレがあり場合
	private bool CheckIlligal(Sprite iSprite, out int iOffset)
	{
		bool ret = false;
		iOffset = 0;

		for(int i = 0; i < ILLIGAL_AVATAR_PARTS.Length; i++)
		{
			IlligalAvatarInfo info = ILLIGAL_AVATAR_PARTS[i];
			// A match at index 0 is not counted; only the offset of the first match is returned.
			if (iSprite.Url.IndexOf(info.name) > 0)
			{
				ret = true;
				iOffset = info.offset;
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Forces walk/front/right so every part is on a known label, then replaces the first part with
	/// the same number but a different URL. It rechecks mirroring and restores the earlier act,
	/// direction and face.
	/// </summary>
	private void DoChangeReady(bool iSuccess, object iObject)
	{
		if(iSuccess == false)
		{
			CountCheck();
			return;
		}
		
		GameObject gameObject = iObject as GameObject;
		
		if(gameObject == null)
		{
			CountCheck();
			return;
		}
		
		Sprite sprite = gameObject.GetComponent<Sprite>();
		if(sprite == null)
		{
			CountCheck();
			return;
		}

		// Detached from the loader's parent and hidden until placed.
		sprite.transform.parent = null;
		sprite.Visible = false;
		sprite.Stop();
		
		string old_act = FCurrentAct;
		string old_dir = FCurrentDir;
		string old_face = FCurrentFace;
		
		SetFace(FACE_RIGHT);
		SetActDir(ACT_WALK, DIR_FRONT);

		//パーツ番号
		int number = AvatarLoader.GetNumber(sprite.Url);

		for(int i = 0; i < FParts.Count; i++)
		{
			Sprite parts = FParts[i];
			int thisNumber = AvatarLoader.GetNumber(parts.Url);
			if(thisNumber == number && sprite.Url != parts.Url)
			{
				float x = parts.X;
				float y = parts.Y;

				//位置のズレ対策
				int offset;
				bool isThisIlligal = CheckIlligal(parts, out offset);
				// The second call overwrites offset, so any shift used is the new sprite's:
				// swapping a normal part for one matching "04701_11" sets y to -Height - 5.
				bool isSpriteIlligal = CheckIlligal(sprite, out offset);

				if (isThisIlligal == true)
				{
					if (isSpriteIlligal == false)
					{
						y = -sprite.Height;
					}
				}
				else
				{
					if (isSpriteIlligal == true)
					{
						y = -sprite.Height + offset;
					}
				}

				FAvatar.RemoveChild(parts, true, true);
				// Inserted at the removed part's depth to keep the layer order.
				FAvatar.AddChildAt(parts.depth, sprite);
				
				sprite.X = x;
				sprite.Y = y;
				
				FreeEye();
				CheckEye();
				
				// Keeps FParts in step so later swaps and Clone see the new URL.
				FParts[i] = sprite;
				
				break;
			}
		}
		
		for(int i = 0; i < FParts.Count; i++)
		{
			if (CheckReverse(FParts[i]) == true)
			{
				break;
			}
		}

		SetFace(old_face);
		SetActDir(old_act, old_dir);
		
		CountCheck();
	}

	public struct ExtraPart
	{
		public Sprite sprite;
		public bool isRamen;
	}

	private List<ExtraPart> FExtraParts = new List<ExtraPart>();

	//アバターのスプライトを取得 分岐なし
	public Sprite AvatarClip { get { return FAvatar; } }

	public Sprite AccessoryBase { get { return FAccessoryBase; } }

	private void AttachExtraParts(Sprite iParts)
	{
		// Index 0 puts the part behind all others when facing back; -1 means append on top.
		int index = (FCurrentDir == Avatar.DIR_BACK) ? 0 : -1;

		if (iParts != null)
		{
			if (index < 0)
			{
				FAvatar.AddChild(iParts);
			}
			else
			{
				FAvatar.AddChildAt(index, iParts);
			}
		}
	}

	private void RettachExtraParts()
	{
		InnerRemoveExtraParts();

		// FExtraParts is kept after removal, so the same sprites are re-added in list order.
		for (int i = 0; i < FExtraParts.Count; i++)
		{
			ExtraPart part = FExtraParts[i];
			//再度Visibleを有効にしてaddChildする
			part.sprite.Visible = true;
			AttachExtraParts(part.sprite);
		}
	}

	/// <summary>
	/// Skips part numbers 11 and 12, sorts the rest by part number, then turns each URL into its
	/// GetPartId form.
	/// </summary>
	public List<string> GetPartsIDs()
	{
		List<string> result = new List<string>();

		string url = string.Empty;

		for(int i = 0, max = FParts.Count; i < max; i++)
		{
			url = FParts[i].Url;
			if (url != string.Empty)
			{
				int num = GetPartNo(url, 0);
				if (num != PART_FRONT_HEAR && num != PART_BACK_HEAR)
				{
					result.Add(url);
				}
			}
		}

		result.Sort(new PartsSorter());

		for (int i = 0; i < result.Count; i++)
		{
			result[i] = GetPartId(result[i]);
		}

		return result;
	}

	public List<string> GetPartsURLs()
	{
		List<string> result = new List<string>();
		
		for(int i = 0, max = FParts.Count; i < max; i++)
		{
			result.Add(FParts[i].Url);
		}

		return result;
    }

	public Avatar Clone(OnReady iOnReady)
	{
		// Builds a new avatar from this one's current part URLs through AvatarBuilder.
		return AvatarBuilder.GetMasterAvatar(FComponent, GetPartsURLs(), iOnReady);
	}

	public void AddExtraParts(Sprite iSprite, bool iIsRamen)
	{
		if (iSprite != null)
		{
			ExtraPart part = new ExtraPart();
			part.sprite = iSprite;
			part.isRamen = iIsRamen;
			FExtraParts.Add(part);

			// Centres the part horizontally on the avatar anchor, with Y set to its own height.
			iSprite.X = -(int)(iSprite.Width / 2f);
			iSprite.Y = iSprite.Height;
			AttachExtraParts(iSprite);
		}
	}

	private void InnerRemoveExtraParts()
	{
		// Failures are swallowed per item, so one sprite that is already gone does not stop
		// removal of the rest.
		for (int i = 0; i < FExtraParts.Count; i++)
		{
			try
			{
				ExtraPart part = FExtraParts[i];
				FAvatar.RemoveChild(part.sprite, true, true);
			}
			catch { }
		}
	}

	public void RemoveExtraParts()
	{
		InnerRemoveExtraParts();
		FExtraParts.Clear();
	}

    public static void ScaleAndOffset(Avatar avatar, float offsetX = 0, float offsetY = 0, float scale = 1)
	{
		if(avatar == null || avatar.FAvatar == null)
		{
			return;
		}

		// Adding FMargin cancels the subtraction in SetXY, so only the offsets move the avatar; a
		// positive offsetY lowers Y.
		avatar.SetXY(avatar.FAvatar.X + offsetX, avatar.FAvatar.Y + avatar.FMargin - offsetY);
		
		avatar.FAvatar.ScaleX = avatar.Scale * scale;
		avatar.FAvatar.ScaleY = avatar.Scale * scale;
	}

	public Dictionary<string, object> data
	{
		get { return FData;}
	}

	public bool IsReverse
	{
		get
		{
			return FReverse;
		}
	}

	public bool IsReverseFace
	{
		get
		{
			return FReverseFace;
		}
	}

	public bool Reversing
	{
		get
		{
			// True only for avatars with a mirrored part while facing left; GetActLabel then adds
			// "_R".
			return FReverse == true && FCurrentFace == Avatar.FACE_LEFT;
		}
	}

	private class AvatarSizeProviderImpl : DisplayObject.ISizeProvider
	{
		public AvatarSizeProviderImpl(Avatar iOwner)
		{
			this.Owner = iOwner;
		}

		public Avatar Owner { get; set; }

		public float GetWidth()
		{
			return Owner.Scale * Avatar.WIDTH;
		}

		public float GetHeight()
		{
			return Owner.Scale * Avatar.HEIGHT;
		}
	}
}
