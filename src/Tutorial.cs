/*
 * Runs a paged tutorial scene in which the player enters an owner name and a shop name, then moves
 * through the remaining pages. Each page is a prefab placed into one of two containers that take
 * turns, and Update slides both containers in together over half a second. Confirming the names on
 * page 1 calls two server APIs in a chain through APIEventHandler: nickname first, then shop name,
 * and only then the next page. Name suggestions are downloaded as newline-separated lists and
 * picked at random, and moving past the last page saves the tutorial flag and removes the scene.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class Tutorial : SceneController,
APIBase.IAPIBaseEventHandler
{
  /// <summary>
  /// Pages are numbered from 1, and pageIndex going past this count ends the tutorial.
  /// </summary>
  private const int PAGE_COUNT     = 3;
  private const int LOCKER_ROOM_PAGE_NO = 3;
  private const int INPUT_PAGE_NO  = 1;
  private const int INPUTED_NAME = 2;

  /// <summary>
  /// Downloaded suggestion lines, with empty lines removed; nameIndex and shopIndex hold the last
  /// picked entry, so the next pick can differ from it.
  /// </summary>
  public string[] nameStr;
  public string[] shopStr;
  public int nameIndex;
  public int shopIndex;

  public string userName=string.Empty;
  public string shopName=string.Empty;

  private const int             ANIMATION_MS     = 500;
  private const float           ANIMATION_OFFSET_X    = 960f;

  /// <summary>
  /// Index of the shown page; set to 0 by initialize and raised to 1 by the first showNextPage.
  /// </summary>
  private int                        pageIndex;
  private GameObject            attachPage0;
  private GameObject            attachPage1;
  private GameObject            currentTarget;
  private bool                  isMove;
  private int                   startMS;
  private UIButton                   decideButton;
  private UILabel               pageLabel;
  /// <summary>
  /// Resting X positions of the two containers; Update adds the shrinking slide offset to both.
  /// </summary>
  private float                 attachPage0OffsetX;
  private float                 attachPage1OffsetX;
  private UIButton                  randomNameButton;
  private UIButton                  randomShopButton;
  private UIButtonMessage           policyButton;


	protected override string GetSoundName() {
		return "bgm06_system";
	}

  private void Start ()
  {
    this.attachPage0 = SGUtils.FindRecursive( gameObject, "AttachPage0" );
    this.attachPage1 = SGUtils.FindRecursive( gameObject, "AttachPage1" );
    this.pageLabel = SGUtils.FindRecursive( gameObject, "LabelPage" ).GetComponent<UILabel>();
  }

 

  private void Update ()
  {
    // The offset falls as a square: it is 960 at diff 0, 240 at diff 250 (250²/500²·960), and 0
    // from 500 ms on. Both pages keep moving until then, when the decide button is checked again.
    if( isMove ) {
      int diff = Environment.TickCount - startMS;
      float offsetX = 0;
      if( diff >= ANIMATION_MS ) {
        // Once the time is up, the offset stays 0, so both containers settle exactly on their
        // resting positions.
        this.isMove = false;
        this.checkNextButtonEnabled();
      } else {
        offsetX = (ANIMATION_MS - diff) * (ANIMATION_MS - diff) / (500f * 500f) * ANIMATION_OFFSET_X;
      }
      this.attachPage0.transform.localPosition = new Vector3( this.attachPage0OffsetX + offsetX, 0, 0 );
      this.attachPage1.transform.localPosition = new Vector3( this.attachPage1OffsetX + offsetX, 0, 0 );
    }
  }

  public override void OnShowScene( RamenPacket packet)
  {
    NetLog.Log.d( "Tutorial OnShowScene" );
    this.initialize();
    // Both suggestion lists are fetched when the scene shows; SetMsg fills the page-1 labels when
    // each download ends.
    StartCoroutine( this.GetText( URLs.RandomNameURL ) );
    StartCoroutine( this.GetText( URLs.RandomShopNameURL ) );
  }

  public override void OnPushScene( RamenPacket packet)
  {
    this.GetRootGameObject().SetActive( false );
  }
    
  public override void OnHideScene( RamenPacket packet)
  {
  }

  public override void OnPopScene( RamenPacket packet )
  {
    // Coming back to this scene shows it again and moves on one page.
    this.GetRootGameObject().SetActive( true );
    this.showNextPage();
  }

  public override void ClearStatus()
  {
  }

  public void APIEventHandler(APIBase iSender, bool iSuccess)
  {
    NetLog.Log.d( "Tutorial.APIEventHandler(", iSuccess, iSender, ")" );
    // The blocker is hidden for every result, including the first call of the chain, and is shown
    // again just before the shop-name call.
    Disabler.Hide();
    
    if ( iSuccess )
    {
      // The nickname result starts the shop-name call, and only the shop-name result advances the
      // page, so page 2 needs both calls to succeed.
      if( iSender is APIPlatformSaSetNickname || iSender is APIOperationSetShopName )
      {
        if( iSender is APIPlatformSaSetNickname )
        {
          StatusAccessor.Status.MyStatus.NickName = userName;
          APIOperationSetShopName.Exec( this, StatusAccessor.Status.MyStatus.ShopID, shopName );
          Disabler.Show( true, true );
        }
        else if( iSender is APIOperationSetShopName )
        {
          StatusAccessor.Status.MyStatus.ShopStatus.ShopName = shopName;
          // The shop name is stored as Base64 of its UTF-8 bytes, under a key that starts with the
          // server prefix.
          PlayerPrefs.SetString( URLs.GetServerPrefix() + "ShopNameForTutorial", System.Convert.ToBase64String( Encoding.UTF8.GetBytes( shopName ) ) );
          PlayerPrefs.Save();
          NetLog.Log.d( "V2Tutorial Save Shop Name To PlayerPrefs...",
            URLs.GetServerPrefix() + "ShopNameForTutorial",
            System.Convert.ToBase64String( Encoding.UTF8.GetBytes( shopName ) ) );
          this.showNextPage();
        }
      }
    }
    else
    {
      // Only the NG-word result code shows a message; any other failure leaves the player on page
      // 1 with nothing shown.
      if( iSender.ResultCode == ServerError.ERROR_NGWORD )
      {
        MessageDialog.ShowMessage( "その名前はつけられません", null );
      }
    }
    
  }

  //-----

  private void initialize ()
  {
    this.pageIndex = 0;
    this.currentTarget = null;
    // Turns off the main UI buttons while the tutorial runs.
    Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
    SGUtils.FindRecursive( gameObject, "RandomNameButton" ).SetActive(false);
    this.showNextPage();
  }

  private void showNextPage ()
  {
    this.pageIndex ++;

    switch (pageIndex)
    {
      case INPUT_PAGE_NO:
        FoxUtils.CallLtv((int)DEFINE.API_MESSAGE_ID_LTV.ID_1863_TUTORIAL, "1");
        break;

      case INPUTED_NAME:
        FoxUtils.CallLtv((int)DEFINE.API_MESSAGE_ID_LTV.ID_1863_TUTORIAL, "2");
        break;

      default :
        break;
    }

    // Moving on from page 3 gives pageIndex 4, which saves the tutorial flag, removes the scene
    // and loads no page.
    if( this.pageIndex > PAGE_COUNT ) {
      StatusAccessor.Status.MyStatus.ClientData.SetBool( ClientData.ClientDataTypes.Tutorial, true );
      StatusAccessor.Status.MyStatus.ClientData.Save();

      RemoveSelf();

      return;
    }

    // The new page always goes into currentTarget at X 0, and the other container rests at -960,
    // off to the left. Before reuse, the receiving container is emptied of the page it held two
    // steps earlier.
    if( this.currentTarget == null ) {
      this.currentTarget = this.attachPage0;
      this.attachPage0OffsetX = 0;
      this.attachPage1OffsetX = -ANIMATION_OFFSET_X;
    } else if( this.currentTarget == this.attachPage0 ) {
      SGUtils.DestroyChildren( this.attachPage1 );
      this.currentTarget = this.attachPage1;
      this.attachPage0OffsetX = -ANIMATION_OFFSET_X;
      this.attachPage1OffsetX = 0;
    } else {
      SGUtils.DestroyChildren( this.attachPage0 );
      this.currentTarget = this.attachPage0;
      this.attachPage0OffsetX = 0;
      this.attachPage1OffsetX = -ANIMATION_OFFSET_X;
    }

    // The prefab name is built from the page number, e.g. Tutorial/TutorialPage2.
    GameObject page = Instantiate( Resources.Load( "Tutorial/TutorialPage" + pageIndex ) ) as GameObject;
    page.transform.parent = this.currentTarget.transform;
    page.transform.localPosition = Vector3.zero;
    page.transform.localScale = Vector3.one;
    this.decideButton = page.transform.FindChild( "ButtonDecide" ).gameObject.GetComponent<UIButton>();
    if( this.decideButton != null )
    {
      this.decideButton.GetComponent<SGButton>().target = gameObject;
    }
    
    // Only the input page sends its input-field, random-name, random-shop and policy-label events
    // to this object.
    if( pageIndex == 1 /*INPUT_PAGE_NO*/ ) {
      SGUtils.FindRecursive( page, "InputFieldBaseUserName" ).GetComponent<UIButtonMessage>().target = gameObject;
      SGUtils.FindRecursive( page, "InputFieldBaseShopName" ).GetComponent<UIButtonMessage>().target = gameObject;
      randomNameButton = page.transform.FindChild( "ButtonRandomName" ).gameObject.GetComponent<UIButton>();
      randomShopButton = page.transform.FindChild( "ButtonRandomShop" ).gameObject.GetComponent<UIButton>();
      policyButton = page.transform.FindChild( "LabelPolicy" ).gameObject.GetComponent<UIButtonMessage>();
      if( randomNameButton != null )
      {
        randomNameButton.GetComponent<SGButton>().target = gameObject;
      }
      if( randomShopButton != null )
      {
        randomShopButton.GetComponent<SGButton>().target = gameObject;
      }
      if( policyButton != null )
      {
        policyButton.target = gameObject;
      }
    }

    UILabel attention = null;
    Transform attentionChild = page.transform.FindChild( "LabelAttention" );
    if ( attentionChild != null )
    {
      attention = attentionChild.GetComponent<UILabel>();
      attention.gameObject.SetActive( false );
    }

    // Shows the position as e.g. "2/3".
    this.pageLabel.text = this.pageIndex.ToString() + "/" + PAGE_COUNT;

    

    startMove();
  }

  /// <summary>
  /// Blocked while a slide runs. Otherwise it checks the shop field and then the user field;
  /// &amp;&amp; stops at the first failure, so at most one message shows.
  /// </summary>
  private bool getIsEnableNext() {
    bool result = ( !this.isMove );
    if ( result )
    {
      result = this.checkInputName( "InputFieldShopName" ) &&
                        this.checkInputName( "InputFieldUserName" );
    }

    return result;
  }

  /// <summary>
  /// Looks for the field on the page under currentTarget. A page without that field passes, so only
  /// page 1 is checked.
  /// </summary>
  private bool checkInputName( string iFieldName ){
    bool result = true;
    if( this.currentTarget.transform.GetChild( 0 ).FindChild( iFieldName ) != null )
    {
      string name = this.currentTarget.transform.GetChild( 0 ).FindChild( iFieldName ).GetComponent<UILabel>().text;
      if( name == string.Empty ) {
        result = false;
        MessageDialog.ShowMessage( "名前を入力してから 次へ を押してくれ！", null );
      } else if( SGUtils.GetByteSize( name ) > 16 ) {
        result = false;
        MessageDialog.ShowMessage( "全角8文字以内で教えてくれよな！", null );
      } else if( RamenChars.IsExistNGChar( name ) ) {
        result = false;
        MessageDialog.ShowMessage( "使えない文字が使われているぞ！", null );
      } else if( System.Text.RegularExpressions.Regex.IsMatch( name, @"\s" ) ){
        result = false;
        MessageDialog.ShowMessage( "空白や改行を使った名前はつけられないぞ！", null );
      }
    }

    return result;
  }

  private void checkNextButtonEnabled() {
    bool enabled = true;
    // On page 1 the button stays off until both names are non-empty; on every other page it is on.
    if ( pageIndex == INPUT_PAGE_NO ) {
      if( this.shopName == string.Empty || this.userName == string.Empty )
      {
        enabled = false;
      }
    }
    this.decideButton.GetComponent<SGButton>().isEnabled = enabled;
  }

  private void startMove() {
    isMove = true;
    startMS = Environment.TickCount;
  }

  public void OnClickInputFieldUserName() {
    UILabel inputLabel = SGUtils.FindRecursive( gameObject, "InputFieldUserName" ).GetComponent<UILabel>();

    InputDialog.Show( "店主の名前を入力して下さい", inputLabel.text, this.OnInputUserName, 14 );
  }

  /// <summary>
  /// The entered text is filtered by RamenChars before it is stored and shown, so the stored name
  /// can differ from what was typed.
  /// </summary>
  private void OnInputUserName( string iStr ) {
    UILabel inputLabel = SGUtils.FindRecursive( gameObject, "InputFieldUserName" ).GetComponent<UILabel>();

    this.userName = RamenChars.FilterRamenChars( iStr );
    inputLabel.text = this.userName;

    this.checkNextButtonEnabled();
  }

  public void OnClickInputFieldShopName() {
    UILabel inputLabel = SGUtils.FindRecursive( gameObject, "InputFieldShopName" ).GetComponent<UILabel>();

    InputDialog.Show( "店の名前を入力して下さい", inputLabel.text, this.OnInputShopName, 14 );
  }

  private void OnInputShopName( string iStr ) {
    UILabel inputLabel = SGUtils.FindRecursive( gameObject, "InputFieldShopName" ).GetComponent<UILabel>();

    this.shopName = RamenChars.FilterRamenChars( iStr );
    inputLabel.text = this.shopName;

    this.checkNextButtonEnabled();
  }
  public void OnClickDecideButton() {
    // Clicks during a slide are ignored.
    if( this.isMove ) {
      return;
    }

    if ( this.getIsEnableNext() )
    {

      switch( this.pageIndex )
      {
        // Page 1 asks for confirmation and sends only the nickname, leaving the page change to
        // APIEventHandler; other pages move on at once.
        case INPUT_PAGE_NO:
            QueryDialog.Show( "店主の名前と店の名前は、\n一度決めると変更できません。\n決定してよろしいですか？"
                              + "\n\n店主名:" + this.userName
                              + "\n店名:" + this.shopName,
                   ( iPositive ) => {
                      if( iPositive )
                      {
                        APIPlatformSaSetNickname.Exec( this, userName );
                        Disabler.Show( true, true );
                      }
                   }, true );
          break;

        default:
          this.showNextPage();
          break;
      }
    }
  }
  public void OnClickRandomNameButton()
  {
    switch (this.pageIndex)
    {
      case INPUT_PAGE_NO:
        UILabel userLabel = SGUtils.FindRecursive( gameObject, "InputFieldUserName" ).GetComponent<UILabel>();
        UILabel shopLabel = SGUtils.FindRecursive( gameObject, "InputFieldShopName" ).GetComponent<UILabel>();

        // Fills both names with 8 random characters each and stores them without the RamenChars
        // filter.
        userLabel.text = GenerateName(8);
        shopLabel.text = GenerateName(8);

        userName = userLabel.text;
        shopName = shopLabel.text;

        checkNextButtonEnabled();
        break;

      default :
        break;
    }
  }

  /// <summary>
  /// Pool of kana and symbols that GenerateName picks from.
  /// </summary>
  private const string CHARS = "あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもやゆよらりるれろわをんっゃがぎぐげござじずぜぞだぢづでどばびぶべぼぱぴぷぺぽ★♪ゅょゎ";

  /// <summary>
  /// 指定した文字数のランダムな文字列を生成する
  /// </summary>
  /// <param name="iLength"></param>
  /// <returns></returns>
  private string GenerateName(int iLength)
  {
    StringBuilder builder = new StringBuilder(iLength);
    for(int i = 0; i < iLength; i++)
    {
      // Range with int arguments leaves out the upper bound, so every index lands inside CHARS.
      int rndIndex = UnityEngine.Random.Range(0, CHARS.Length);
      char rndChar = CHARS[rndIndex];
      builder.Append(rndChar);
    }
    return builder.ToString();
  }
  
  public override void PressBack()
  {
    EndDialogManager.Instance.Show(DialogEndQuery.TYPE.TITLE_BACK);
  }
  
  /// <summary>
  /// Downloads the list again if it is empty; otherwise it picks another entry from the list
  /// already held.
  /// </summary>
  private void OnRandomName()
  {
    

    if(nameStr.Length <= 0){
      StartCoroutine( GetText( URLs.RandomNameURL ) );

    }else{
      SetMsg("InputFieldUserName");
    }
  }
  
  private void OnRandomShop()
  {
    

    if(shopStr.Length <= 0){
      StartCoroutine( GetText( URLs.RandomShopNameURL ) );

    }else{
      SetMsg("InputFieldShopName");
    }
  }
  
  private IEnumerator GetText( String url )
  {
    // The download goes to the URL with the suffix from SGUtils.GetRamdomURLStr(60) added, while
    // the bare url is still used below to tell the two lists apart.
    WWW www = new WWW( url + SGUtils.GetRamdomURLStr( 60 ) );
    // The coroutine resumes here after the download has finished.
    yield return www;
    if ( url == URLs.RandomNameURL )
    {
      nameStr = www.text.Split( new string[]{"\n"}, System.StringSplitOptions.RemoveEmptyEntries );
      SetMsg("InputFieldUserName");
    }
    else if ( url == URLs.RandomShopNameURL )
    {
      shopStr = www.text.Split( new string[]{"\n"}, System.StringSplitOptions.RemoveEmptyEntries );
      SetMsg("InputFieldShopName");
    }

    StopCoroutine("GetText");
  }
  
  private void SetMsg( String labelName )
  {
    int index; 
    UILabel label = SGUtils.FindRecursive( gameObject, labelName ).GetComponent<UILabel>();
    // Does nothing to the label while the matching list is empty, but still re-checks the decide
    // button.
    if (labelName == "InputFieldUserName" && nameStr.Length > 0)
    {
      index = RandamNameIndex( nameStr, nameIndex );
      nameIndex = index;
      // The chosen line is filtered by RamenChars both for the stored name and for the label.
      userName = RamenChars.FilterRamenChars( nameStr[index] );
      label.text = RamenChars.FilterRamenChars( nameStr[index] );
    }
    else if (labelName == "InputFieldShopName" && shopStr.Length > 0)
    {
      index = RandamNameIndex( shopStr, shopIndex );
      shopIndex = index;
      shopName = RamenChars.FilterRamenChars( shopStr[index] );
      label.text = RamenChars.FilterRamenChars( shopStr[index] );
    }

    checkNextButtonEnabled();
  }

  private void OnPolicy()
  {
    OpenBrowser.Open( "http://sp.policy-site.example/kiyaku/policy.html" );
  }

  /// <summary>
  /// With 0 or 1 entries it returns 0 at once. Otherwise it draws until the result differs from
  /// index: with 3 entries and index 1, only 0 or 2 can come back, and while the stored index is
  /// still 0, entry 0 is skipped.
  /// </summary>
  private int RandamNameIndex( String[] Str, int index = 0 ){
    if( Str.Length <= 1 )
    {
      return 0;
    }
    System.Random r = new System.Random();
    while(true)
    {
      int i = r.Next(Str.Length);
      if (i != index)
      {
        index = i;
        break;
      }
    }
    
    return index;
  }
}
