/*
 * Downloads remote assets into a cache directory and serves them back as WWW objects. A URL's
 * version comes from the server resource list, with ListedAssetLoader as the fallback.
 * GetVersionedUrl adds the version and moves any "?t=" expiry behind an "@" separator, and
 * UrlToFilename flattens the result into one file name. CreateCache reuses a valid file or starts
 * a background WebClient download. WaitLoad limits concurrent downloads and stores each outcome
 * under an id for GetSuccess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

public class WWWUtils
{
    const int MAX_PROCESSING = 16;
    const long MAX_WAIT_TIME = 60000; //60 sec
    /// <summary>
    /// Marks the start of the expiry in cache file names. The text after it is parsed as
    /// milliseconds and compared with APIBase.GetEpochMills.
    /// </summary>
    static string EXP_SEP = "@"; // @1465884000000

    static void RemoveFile(string iPath)
    {
        File.Delete(iPath);
    }

    //Cache用のディレクトリパスを取得する
    public static string GetCacheDir()
    {
	    string	dname = Application.persistentDataPath + "/cache/";
	    if( Directory.Exists( dname ) ){
		    return dname;
	    }
	    // Creates the directory on first use, so every caller may assume it exists.
	    Directory.CreateDirectory( dname );
	    return dname;
    }

    //urlからバージョン情報を取得
    public static int	GetCachedVersion( string iUrl )
    {
	    if( iUrl == null ){
		    return 1;
	    }
        int version = ListedAssetLoader.GetVersion(iUrl);
	    return version;
    }

    //キャッシュからバージョン情報を取得
    public static int GetCachedVersionFromCache( string iUrl )
    {
		// Probes 1000, 500, 250, 125, 62, 31, 15, 7, 3 and 1 in turn and returns the first one
		// Unity's cache holds. The inner scan starts at that cached value, so it stops on its
		// first step. With only version 300 cached, nothing matches and 0 is returned.
		int	max = 1000;
		while( max > 0 ){
			if( Caching.IsVersionCached( iUrl, max ) ){
				bool	found = false;
				for( int i = max; i > -1; --i ){
					if( Caching.IsVersionCached( iUrl, i ) ){
						max = i;
						found = true;
						break;
					}
				}
				if( found ){
					break;
				}
			}else{
				max /= 2;
			}
		}
		return	max;
    }

    // キャッシュがなかったら、ダウンロードを行います。
	public static WWW LoadFromCacheOrDownload(string iUrl)
	{
        int ver = -1;
        if (APIMasterspGetResourceList.Lists != null)
        {
            foreach (var list in APIMasterspGetResourceList.Lists)
            {
                if (list.Url == iUrl)
                {
                    ver = list.Version;
                    break;
                }
            }
        }
        // None.
        if (ver == -1)
        {
            ver = GetCachedVersion(iUrl);
        }
		// A current millisecond timestamp is appended as "?r=", while the cache version is passed
		// separately.
		WWW	lWww = WWW.LoadFromCacheOrDownload( iUrl + "?r=" + APIBase.GetEpochMills(), ver );
		return	lWww;
	}

    //テクスチャをリクエスト
    [System.Obsolete("PleaseUse LoadTexture2")]
    public static WWW LoadTexture(string iUrl)
    {
        int ver = -1;
        if (APIMasterspGetResourceList.Lists != null)
        {
            foreach (var list in APIMasterspGetResourceList.Lists)
            {
                if (list.Url == iUrl)
                {
                    ver = list.Version;
                    break;
                }
            }
        }
        // None.
        if (ver == -1)
        {
            ver = GetCachedVersion(iUrl);
        }

        var hasver = iUrl;
        if (hasver.IndexOf( '?' ) < 0 )
        {
            hasver = hasver + "?v=" + ver;
        }
        NetLog.Log.d("WWWUtils.LoadTexture.url = ", hasver);
        WWW	lWww = new WWW(hasver);
        return lWww;
    }

    //バージョン取得
    static int GetVersion(string iUrl)
    {
        // Uses the first resource-list entry whose Url equals iUrl exactly, else
        // ListedAssetLoader's version.
        int ver = -1;
        if (APIMasterspGetResourceList.Lists != null)
        {
            foreach (var list in APIMasterspGetResourceList.Lists)
            {
                if (list.Url == iUrl)
                {
                    ver = list.Version;
                    break;
                }
            }
        }
        // None.
        if (ver == -1)
        {
            ver = GetCachedVersion(iUrl);
        }
        return ver;
    }

    //versionとexpireに対応したURLを返す
    //オフセット指定時にversionが0以下だったら、nullを返す
    static string GetVersionedUrl(string iUrl, int iOffset, bool iNeedExpire)
    {
        int version = GetVersion(iUrl);
        // A nonzero offset asks for a neighbouring version. A version of 0 or less has no
        // neighbour, so null is returned.
        if (iOffset != 0)
        {
            if (version > 0)
            {
                version += iOffset;
            }
            else
            {
                return null;
            }
        }
        string urlExp = string.Empty;
        int tIdx = iUrl.IndexOf("?t=");
        if( tIdx > -1 ){
            urlExp = EXP_SEP + iUrl.Substring(tIdx + 3);
            iUrl = iUrl.Substring(0, tIdx);
        }
        if (iUrl.IndexOf('?') < 0)
        {
            iUrl = iUrl + "?v=" + version;
        }
        if (iNeedExpire)
        {
            iUrl = iUrl + urlExp;
        }
        return iUrl;
    }

    //urlをfilenameに変換する
    static string UrlToFilename(string iUrl)
    {
        return GetCacheDir() +
            iUrl.Replace("http://", string.Empty).
                  Replace("https://", string.Empty).
                  Replace("assets.example", string.Empty).
                  Replace(":", "_").
                  Replace("-", "_").
                  Replace("/", "_").
                  Replace("\\", "_").
                  Replace(".", "_").
                  Replace("?", "_").
                  Replace("=", "_").
                  Replace("%", "_").
                  Replace("&", "_");
    }

    public static string UrlToFilenameWithoutExpire(string iUrl) {
        string	result = UrlToFilename( GetVersionedUrl( iUrl, 0, true ) );
        // Cutting at "@" leaves a name shared by every expiry of that version, such as
        // ".../h_a_png_v_5".
        int	idx = result.IndexOf( EXP_SEP );
        if( idx > -1 ){
            result = result.Substring( 0, idx );
        }
        return result;
    }

    //キャッシュされたファイルがあるかをチェックして、あればWWWを生成して返す
    public static WWW GetFiledWWW( string iUrl )
    {
        NetLog.Log.d("WWWUtils.GetFiledWWW.iUrl = " + iUrl);
        string	filename = UrlToFilename( GetVersionedUrl( iUrl, 0, true ) );
        NetLog.Log.d("WWWUtils.GetFiledWWW.filename = " + filename);
        if( File.Exists( filename ) ){
            NetLog.Log.d("WWWUtils.GetFiledWWW.Exists.filename = " + filename);
            return new WWW( "file://" + filename );
        }
	    // When there is no exact match and the name carries an expiry, the first cache file
	    // sharing the prefix before "@" is served, which covers a file saved under another expiry.
	    // If nothing matches, a WWW for the computed path is still returned.
	    int	idx = filename.IndexOf( EXP_SEP );
  	    if( idx > -1 ){
            NetLog.Log.d("WWWUtils.GetFiledWWW.FindFromDirectory");
		    filename = GetFileFromDirectory( filename, idx );
	    }
        NetLog.Log.d("WWWUtils.GetFiledWWW.filename = " + filename);
	    return	new WWW( "file://" + filename );
    }

    //一回だけ使えるIDを返す
    public static string GetWaitId()
    {
        return Guid.NewGuid().ToString();
    }

    //成功したかどうかを取得する処理
    static Dictionary<string, bool> successes = new Dictionary<string, bool>();
    /// <summary>
    /// An unknown id reads as false, the same as a failure. By default the entry is removed, so
    /// each id can be read once.
    /// </summary>
    public static bool GetSuccess(string iId, bool iNeedRemove = true)
    {
        bool result = false;
        if (successes.TryGetValue(iId, out result))
        {
            if (iNeedRemove)
            {
                successes.Remove(iId);
            }
        }
        return result;
    }

    public delegate void OnCached(string url, bool success, string error);

    /// <summary>
    /// Queue of URLs waiting in WaitLoad; only the caller whose URL is at the head may start.
    /// </summary>
    static List<string> waitUrls = new List<string>();
    static int processing = 0;

    //キャッシュを作り終わるまで待つ。成否はGetSuccess(iId)で取得する
    public static System.Collections.IEnumerator WaitLoad(string iUrl, string iId)
    {
        // Waits its turn while MAX_PROCESSING downloads run, but no longer than MAX_WAIT_TIME.
        long start = APIBase.GetEpochMills();
        waitUrls.Add(iUrl);
        // After MAX_WAIT_TIME a caller starts even when the limit is reached or others are ahead
        // of it.
        while ((processing >= MAX_PROCESSING || waitUrls[0] != iUrl) && !APIBase.IntervalOver(start, MAX_WAIT_TIME))
        {
            yield return null;
        }
        waitUrls.Remove(iUrl);
        processing++;
        bool done = false;
        bool success = false;
        // CreateCache returns true only when the file is already present, and in that case it
        // never fires the callback, so the flags are set here. Otherwise the callback sets them
        // when the download ends.
        if (CreateCache(iUrl, (string url, bool iSuccess, string error) => { success = iSuccess; done = true; }))
        {
            success = true;
            done = true;
        }
        while (!done)
        {
            yield return null;
        }
        processing--;
        // processing is decremented first, so the next waiter can start; the outcome is then
        // stored under the caller's id.
        successes[iId] = success;
    }

    public static void DeleteFiles(string iUrl) {
	    string	filename = WWWUtils.UrlToFilename( GetVersionedUrl( iUrl, 0, true ) );
        DeleteFilesByFilename( filename );
    }

    public static void DeleteFilesByFilename(string filename)
    {
        // With an expiry, "h_a_png_v_5@200" becomes the pattern "h_a_png_v_5*", which deletes that
        // version under every expiry. Errors on individual matched files are ignored.
        string pattern = filename.Substring(filename.LastIndexOf("/")+1);
	    int	idx = pattern.IndexOf( EXP_SEP );
  	    if( idx > -1 ){
		    pattern = pattern.Substring( 0, idx ) + "*";
	    }
        NetLog.Log.d("WWWUtils.DeleteFiles, pattern = ", pattern);
        var files = Directory.GetFiles( GetCacheDir(), pattern );
        foreach( string file in files ) {
            try {
                WWWUtils.RemoveFile( file );
            }
            catch{
            }
        }
	    if( File.Exists( filename ) ){
            WWWUtils.RemoveFile( filename );
	    }
    }

	/// <summary>
	/// Returns true when a usable file already exists. Otherwise it returns false at once and
	/// reports the result later through onCached.
	/// </summary>
	public static bool	CreateCache( string iUrl, OnCached onCached )
	{
	    string	url = GetVersionedUrl( iUrl, 0, false );
	    string	beforeUrl = GetVersionedUrl( iUrl, -1, false );
        string	filename = UrlToFilename( GetVersionedUrl(iUrl, 0, true));
        string  prevFilename = string.Empty;
        NetLog.Log.d("WWWUtils.CreateCache.url = ", url);
        NetLog.Log.d("WWWUtils.CreateCache.filename = ", filename);
        // Set when the stored file's expiry has passed, so it is replaced even if present.
        bool	force = false;
	    int	idx = filename.IndexOf( EXP_SEP );
        if( idx > -1 ){
            // ファイルにタイムスタンプが含まれる場合
            string	time = filename.Substring( idx + 1 );
		    NetLog.Log.d("WWWUtils.CreateCache.file.has.t, t = ", time );
            long	filetime = 0, lastfiletime = 0;
		    // t is the time the cached file expires. Example with new t=200 and an existing file
		    // @100. At now=50 the old file is still valid and is kept. At now=150 the @100 files
		    // are deleted and @200 is downloaded. With no existing file, last is the computed name
		    // itself, so nothing is deleted and it is downloaded below.
		    if( long.TryParse( time, out filetime ) ){
			    string	last = GetFileFromDirectory( filename, idx );
			    idx = last.IndexOf( EXP_SEP );
			    if( idx > -1 ){
				    time = last.Substring( idx + 1 );
				    long.TryParse( time, out lastfiletime );
			    }
        		NetLog.Log.d("WWWUtils.CreateCache.NewT = ", filetime, ", OldT = ", lastfiletime );
                if( lastfiletime < APIBase.GetEpochMills() ) {
        		    NetLog.Log.d("WWWUtils.CreateCache.Force");
				    force = true;
                    // Equal times mean the stored file already carries this expiry, so only that
                    // file is replaced below instead of deleting the whole set.
                    if( filetime != lastfiletime ) {
            		    NetLog.Log.d("WWWUtils.CreateCache.DeleteCache.Start");
                        WWWUtils.DeleteFilesByFilename( filename );
                    }
			    }else{
				    NetLog.Log.d("WWWUtils.CreateCache.UseOld.filename = ", last);
				    // Switching to the still-valid old name makes the existence check below return
				    // true.
				    filename = last;
			    }
            }
	    }
        // beforeUrl is null when the version is 0 or less, which leaves prevFilename empty so
        // nothing is deleted later.
        if( beforeUrl != null ){
            prevFilename = UrlToFilename( GetVersionedUrl( iUrl, -1, true ) );
        }
        NetLog.Log.d("WWWUtils.CreateCache.filename = ", filename, ", OldFile = ", prevFilename );

        //既にあったらそのまま終了する
        if (File.Exists(filename))
        {
            if( force ) {
                WWWUtils.RemoveFile( filename );
            }
            else {
        		NetLog.Log.d("WWWUtils.CreateCache.Exists.File, return");
                return true;
            }
        }

        //無かったらキャッシュしに行く
        WebClient webClient = new WebClient();
        //ダウンロード完了を受け取って、失敗した場合はファイルを削除しておく
        webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler((object sender, System.ComponentModel.AsyncCompletedEventArgs e) =>
        {
            // On error or cancel, a partly written file is removed. On success, the previous
            // version's file is removed unless it has the same name. onCached receives iUrl, not
            // the versioned URL.
            bool success = false;
            string	error = string.Empty;
            if (e.Error != null)
            {
                error = "error: " + e.Error.Message;
                if (e.Error.StackTrace != null) {
                    error = error + ", stacktrace = " + e.Error.StackTrace.ToString();
                }
            }
            // キャンセルされた場合
            else if (e.Cancelled)
            {
                error = "canceled";
            }
            // ダウンロードに成功した場合
            else
            {
                error = "success";
                // 前のバージョンのファイルを削除する
                if (!string.IsNullOrEmpty(prevFilename) && prevFilename != filename && File.Exists(prevFilename))
                {
                    try {
                        WWWUtils.RemoveFile(prevFilename);
                    }
                    catch (Exception ex) {
                        error = error + ", previous file delete error. " + ex.Message;
                    }
                }
                success = true;
            }
            // 失敗？
            if (!success && File.Exists(filename))
            {
                WWWUtils.RemoveFile(filename);
                error = error + ", File deleted. filename = " + filename;
            }

            onCached(iUrl, success, error);
        });

        // キャッシュ回避用のパラメータを付ける
        url = url + "&r=" + APIBase.GetEpochMills();
        NetLog.Log.d("WWWUtils.CreateCache.StartLoad.url = ", url);

        // URLをダウンロードしてファイルに保存する、システムバックグラウンドで処理
        webClient.DownloadFileAsync(new Uri(url), filename);
        return	false;
	}

    // ディレクトリの中で指定したファイル名に始まる中のファイル名を一つ取り出す
    public static string	GetFileFromDirectory( string filename, int index )
    {
		// Returns the first cache file whose name starts with the part before index, or the input
		// unchanged when none matches. Directory.GetFiles has no defined order, so with several
		// matches any one may come back.
		string[] files = Directory.GetFiles(WWWUtils.GetCacheDir(), System.IO.Path.GetFileName( filename.Substring( 0, index ) ) + "*");
		if (files.Length > 0){
			filename = files[0];
		}
		return filename;
    }

    //全キャッシュを削除
    public static void ClearCache()
    {
        // Deletes every file directly in the cache directory. Unlike DeleteFilesByFilename, it
        // does not catch exceptions here.
        var files = Directory.GetFiles( GetCacheDir() );
        foreach( string file in files ) {
            NetLog.Log.d( file );
            WWWUtils.RemoveFile( file );
        }
    }
}
