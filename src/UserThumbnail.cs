using UnityEngine;

/// <summary>
/// ユーザーのアバターのサムネイルを表示する
/// </summary>
public class UserThumbnail
{
	private static UserThumbnail instance_;

	public static UserThumbnail Instance
	{
		get
		{
			if (instance_ == null)
			{
				instance_ = new UserThumbnail();
			}
			return instance_;
		}
	}

	/// <summary>
	/// サムネイル画像のURL
	/// </summary>
	private string GetURL(string iRId)
	{
		return URLs.ResURL + "imagedata/thumbnail/" + iRId + ".png";
	}

	/// <summary>
	/// サムネイルを読み込んで表示する
	/// The same user's thumbnail already under iTarget is kept unless iIsForthLoad is set, as the
	/// reused rows of the lists ask.
	/// </summary>
	/// <param name="iRId">ユーザーのRID</param>
	/// <param name="iTarget">表示先</param>
	/// <param name="iOnLoaded">読み込み終了時のコールバック</param>
	/// <param name="iIsForthLoad">読み直すか</param>
	public void Show(string iRId, GameObject iTarget, TextureLoader.OnTextrueLoadedDelegate iOnLoaded = null, bool iIsForthLoad = false)
	{
		SGUtils.DestoroyChildrenAndLoadTexture(iTarget, GetURL(iRId), iOnLoaded, true, iIsForthLoad);
	}
}
