/*
 * Runs a scene where the player picks two owned toppings with counts and sends them to the server
 * to synthesize a new topping, then plays a reveal animation and a result dialog. On show,
 * synth_id picks a background, a list window is instantiated, and the owned-topping list is
 * requested; its success handler filters and sorts that list into the adapter through
 * OnSelectCategoryRule and OnSelectSortRule. OnDecide sends the synth request, and its success
 * branch in APIEventHandler updates local item counts and loads three sprites, the last of which
 * starts the StartSynth coroutine. StartSynth turns on cloud and star spawning in Update, and
 * AnimetionEnd stops it and opens the result dialog through WaitDialog. The isSynth flag is shared
 * across these steps and makes OnClose and PressBack do nothing while a synth is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SynthTopping : SceneController, APIBase.IAPIBaseEventHandler
{
		/// <summary>
		/// Read from the packet's synth_id; 0, 1 and 2 choose the gold, silver or copper background
		/// and bubble prefab, and it indexes APISynthGetSynthList.SynthItems for the price and the
		/// server synth id.
		/// </summary>
		private int synthId;
				public GameObject backgroundGold;
				public GameObject backgroundSilver;
				public GameObject backgroundCopper;
				public GameObject displayWindow;
				public GameObject dragPanel;
				public Camera uicamera;
				public GameObject toppingUnit;
				/// <summary>
				/// Null means the slot is empty; SetCheck needs both item ids set, and ClearStatus
				/// resets ids and categories to null.
				/// </summary>
				public string leftSlotItemId = null;
				public string rightSlotItemId = null;
				public string leftSlotCategotyId = null;
				public string rightSlotCategotyId = null;
				/// <summary>
				/// Counts sent to the server for each material; SetCheck keeps the decide button
				/// off unless both are above zero.
				/// </summary>
				public int leftSlotNum = 0;
				public int rightSlotNum = 0;
				public GameObject leftSlot;
				public GameObject rightSlot;
				public GameObject leftSlotSettingItem;
				public GameObject rightSlotSettingItem;
				public int leftSlotSettingNum;
				public int rightSlotSettingNum;
				public SynthToppingNumberButton leftNumberSlot;
				public SynthToppingNumberButton rightNumberSlot;
				public GameObject statusWindow;
				public GameObject leftStatus;
				public GameObject rightStatus;
				public GameObject throwToppingAnime;
				public GameObject toppingLeft;
				public Animation toppingLeftAnime;
				public GameObject toppingRight;
				public Animation toppingRightAnime;
				public GameObject toppingCenter;
				public Animation toppingCenterAnime;
				public GameObject rainbowObject;
				public GameObject babbleGold;
				public GameObject babbleSilver;
				public GameObject babbleCopper;
				public GameObject starObject;
				public GameObject cloudObject;
				public GameObject cloudsAnimeWindow;
				public GameObject whiteWall;
				public GameObject displayPrefab;
				public UIDragPanelContents displayDrag;
				public GameObject underWindow;
				/// <summary>
				/// Frame counter advanced by Update while clouds are generated; StartSynth resets
				/// it to 0, and CreateCloud scales each cloud by it.
				/// </summary>
				public int time = 0;
				public bool isGenerateCloud = false;
				public GameObject decideButton;
				public GameObject leftBaloon;
				public GameObject rightBaloon;
				public SynthToppingAdapter adapter;
				public GameObject exclamation;
				private bool isSynth = false;
				public string[] categoryStr;
				public string[] sortStr;
				public UILabel categoryLabel;
				public UILabel sortLabel;
				public GameObject babbleObject;
				/// <summary>
				/// Owned toppings with a count above zero that pass the current category;
				/// OnSelectSortRule rebuilds it and later maps sorted master items back to these
				/// entries.
				/// </summary>
				public List<APIToppingUserTopping.ToppingItem> toppingList = new List<APIToppingUserTopping.ToppingItem>();

				/// <summary>
				/// Number of sprite loads still pending after a successful synth; set to 3, lowered
				/// by each load callback that receives a non-null object, and StartSynth starts
				/// when it reaches zero.
				/// </summary>
				private int synthLoadCount;

				/// <summary>
				/// Indexes into categoryStr and sortStr; both start at 0, so Start needs each array
				/// to have at least one entry.
				/// </summary>
				private int categoryIndex;
				private int sortIndex;

		protected override string GetSoundName ()
		{
				return "bgm05_shop_roughmix";
		}

				void Start ()
				{
						// Reparents the drag panel under this scene and hides it before any list
						// is built.
						this.dragPanel.transform.parent = this.transform;
						this.dragPanel.SetActive (false);
						this.categoryIndex = 0;
						sortLabel.text = sortStr [sortIndex];
						categoryLabel.text = categoryStr [categoryIndex];
				}

				public override void OnShowScene(RamenPacket packet)
				{
						// A new showing starts unlocked and re-evaluates the decide button from
						// whatever slot state is current.
						isSynth = false;
						SetCheck ();
						// A missing synth_id gives 0, the gold layout; a value other than 0, 1 or
						// 2 leaves all three backgrounds as they were.
						this.synthId = packet.GetIntValue ("synth_id", 0);
						switch (this.synthId) {
						case 0:
								this.backgroundGold.SetActive (true);
								this.backgroundSilver.SetActive (false); 
								this.backgroundCopper.SetActive (false); 
								break;
						case 1:
								this.backgroundGold.SetActive (false);
								this.backgroundSilver.SetActive (true); 
								this.backgroundCopper.SetActive (false); 
								break;
						case 2:
								this.backgroundGold.SetActive (false);
								this.backgroundSilver.SetActive (false); 
								this.backgroundCopper.SetActive (true); 
								break; 
						}

						leftBaloon.SetActive (true);
						rightBaloon.SetActive (true);
									// The window, and with it the adapter, must exist before the
									// list request below, because its success handler fills the
									// adapter.
									CreateWindow ();
						// Requests the user's toppings; the answer arrives in APIEventHandler.
						APIToppingUserTopping.Exec (this, "0", 0, 0);
				}

				public override void OnHideScene(RamenPacket packet)
				{
						NetLog.Log.d( "***** SynthTopping.OnHideScene" );
						ClearStatus ();
				}

				public override void ClearStatus()
		{
						// Destroying the list window lets the next OnShowScene build a fresh one;
						// slot textures, labels, ids and setting counts are reset, but leftSlotNum
						// and rightSlotNum are not touched here.
						Destroy (this.displayWindow);
						Destroy (leftSlot.GetComponent<UITexture> ());
						Destroy (rightSlot.GetComponent<UITexture> ());
						leftStatus.SetActive (false);
						rightStatus.SetActive (false);
						leftNumberSlot.GetComponent<UILabel> ().text = "000";
						rightNumberSlot.GetComponent<UILabel> ().text = "000";
						leftSlot.transform.parent.FindChild ("Name").GetComponent<UILabel> ().text = null;
						rightSlot.transform.parent.FindChild ("Name").GetComponent<UILabel> ().text = null;

						leftSlotItemId = null;
						rightSlotItemId = null;
						leftSlotCategotyId = null;
						rightSlotCategotyId = null;
						leftSlotSettingNum = 0;
						rightSlotSettingNum = 0;

						this.exclamation.SetActive (false); 
				}

				private void CreateWindow() {
						// Instantiates the list prefab under underWindow at a fixed offset, hooks
						// the drag component to its draggable panel, and gives the adapter a back
						// reference to this scene before its first reload.
						this.displayWindow = (GameObject)Instantiate (this.displayPrefab);
						displayWindow.transform.transform.parent = this.underWindow.transform;
						displayWindow.transform.localScale = Vector3.one;
						displayWindow.transform.localPosition = new Vector3 (-35f, -50f, -0.1f);
						displayDrag.draggablePanel = displayWindow.GetComponent<UIDraggablePanel> ();

						this.adapter = displayWindow.GetComponent<SynthToppingAdapter> ();
						this.adapter.main = this;
						this.adapter.ReloadItems ();
				}

				/// <summary>
				/// Spawning is counted in frames, not seconds: while isGenerateCloud is set, every
				/// tenth frame adds one cloud and two stars, so 30 frames give 3 clouds and 6
				/// stars.
				/// </summary>
				void Update() {
						if (this.isGenerateCloud) {
								time++;
								if (time % 10 == 0) {
										CreateCloud ();
										for (int i = 0; i < 2; i++) {
												CreateStar ();
										}
								}
						}
				}

				/// <summary>
				/// Enables the decide button only when both item ids are set and both counts are
				/// positive; for example, a left id with count 2 and an empty right slot leaves it
				/// disabled.
				/// </summary>
				public void SetCheck ()
				{
						NetLog.Log.d ("A " + leftSlotNum + "  B " + rightSlotNum);

						if (leftSlotItemId != null && rightSlotItemId != null && leftSlotNum > 0 && rightSlotNum > 0) {
								this.decideButton.GetComponent<SGButton> ().isEnabled = true;
						} else {
								this.decideButton.GetComponent<SGButton> ().isEnabled = false;
						}
				}

		public void APIEventHandler( APIBase iSender, bool iSuccess )
		{
				NetLog.Log.d( "***** SynthTopping.APIEventHandler", iSender, iSuccess );

				if ( iSender is APIToppingUserTopping )
				{
						if ( iSuccess )
						{
								// Re-applies the current category, which also re-sorts with the
								// current sort rule and refills the adapter, then removes the
								// transition cover.
								OnSelectCategoryRule(categoryIndex);
								Transition.Hide (0);
						}
						else if ( !RetryDialog.Shown )
						{
								// A refused list lifts the cover too, so the scene can be closed.
								Transition.Hide (0);
						}
				}

				if ( iSender is APISynthSynth )
				{
						// A transport error shows RetryDialog, whose retry answers here again.
						if ( !iSuccess && !RetryDialog.Shown )
						{
								isSynth = false;
								Disabler.Hide ();
								SetCheck ();
						}
						if ( iSuccess )
						{
								// Three sprites must load, left material, right material and the
								// synth_gold item, before the animation may begin.
								synthLoadCount = 3;
								Disabler.Show (true, true);
								adapter.ReloadItems();
								displayWindow.GetComponent<LiteUIGrid>().enabled = false;
								Disabler.Hide ();
								Disabler.Show (false, false);

								//Nikukaiに関しては処理
								ServerStatus serverStatus = ServerStatus.Instance;
								// The synth_gold status string is split on '/' into type, category
								// and item ids; it needs at least three parts, or the indexing
								// below throws IndexOutOfRangeException.
								string str = serverStatus.GetString ("synth_gold", string.Empty);

								// 合成時の素材が肉かいなら、肉かいを減らす
								string[] str_split = str.Split ('/');
								string TypeId = str_split[0];
								string CategoryId = str_split[1];
								string ItemId = str_split[2];

								// Local status is updated from the synth result: the first call
								// passes the held Nikukai count minus this synth entry's price,
								// the next two pass the material counts from the response, and
								// GotItem adds the result item.
								StatusAccessor.Status.MyStatus.UseItem (TypeId, CategoryId, ItemId, StatusAccessor.Status.MyStatus.GetHaveNikukaiCount() -  APISynthGetSynthList.SynthItems[this.synthId].Price, false);
								StatusAccessor.Status.MyStatus.UseItem (APISynthSynth.TypeId1, APISynthSynth.CategoryId1, APISynthSynth.ItemId1, APISynthSynth.Num1, false);
								StatusAccessor.Status.MyStatus.UseItem (APISynthSynth.TypeId2, APISynthSynth.CategoryId2, APISynthSynth.ItemId2, APISynthSynth.Num2, false);
								StatusAccessor.Status.MyStatus.GotItem (APISynthSynth.TypeId, APISynthSynth.CategoryId, APISynthSynth.ItemId, APISynthSynth.Num,APISynthSynth.IsFirst,true);

								// Each of the three loads decrements the shared counter in its own
								// callback, so whichever non-null load finishes third, in any
								// order, sees zero and starts StartSynth once.
								this.throwToppingAnime.SetActive (true);
								ItemTopping itemData1 = StatusAccessor.Status.Master.GetItem<ItemTopping>(APISynthSynth.TypeId1, APISynthSynth.ItemId1);
								SpriteLoader.LoadSprite (toppingLeft.transform, itemData1.URL, 
										delegate(bool success, UnityEngine.Object obj) {
												if (obj != null) {
														synthLoadCount--;
														if (synthLoadCount <= 0) {
																Disabler.Hide ();
																StartCoroutine ("StartSynth");
														}
												}
										}, true);

								ItemTopping itemData2 = StatusAccessor.Status.Master.GetItem<ItemTopping> (APISynthSynth.TypeId2, APISynthSynth.ItemId2);
								SpriteLoader.LoadSprite (toppingRight.transform, itemData2.URL, 
										delegate(bool success, UnityEngine.Object obj) {
												if (obj != null) {
														synthLoadCount--;
														if (synthLoadCount <= 0) {
																Disabler.Hide ();
																StartCoroutine ("StartSynth");
														}
												}
										}, true);

								// The center holder shows the synth_gold item, not the synthesized
								// result.
								ItemTopping itemData3 = StatusAccessor.Status.Master.GetItem<ItemTopping> (TypeId, ItemId);
								SpriteLoader.LoadSprite (toppingCenter.transform, itemData3.URL, 
										delegate(bool success, UnityEngine.Object obj) {
												if (obj != null) {
														synthLoadCount--;
														if (synthLoadCount <= 0) {
																Disabler.Hide ();
																StartCoroutine ("StartSynth");
														}
												}
										}, true);
						}
				} 
		}

				private void OnDecide ()
				{
						NetLog.Log.d( "***** SynthTopping.OnDecide" );
						// While isSynth is true, OnClose does nothing, so the player cannot leave
						// during the server call or the animation. StartSynth clears it at the
						// end, and a refused synth clears it at once.
						isSynth = true;
						Disabler.Show (true, true);

						// Removes sprites left in the three holders by the previous synth; Unity's
						// Destroy takes effect at the end of the frame, so GetChild(i) still sees
						// every child while the loop runs.
						int left = toppingLeft.transform.childCount;
						int right = toppingRight.transform.childCount;
						int center = toppingCenter.transform.childCount;
						//トッピングを初期化する
						if (left > 0) {
								for (int i = 0; i < left; i++) {
										Destroy (toppingLeft.transform.GetChild (i).gameObject);
								}
						}
						if (right > 0) {
								for (int i = 0; i < right; i++) {
										Destroy (toppingRight.transform.GetChild (i).gameObject);
								}
						}
						if (center > 0) {
								for (int i = 0; i < center; i++) {
										Destroy (toppingCenter.transform.GetChild (i).gameObject);
								}
						}

						// Both materials are sent with type "4"; the server synth id comes from
						// the list entry chosen by synthId.
						APISynthSynth.Exec (this, APISynthGetSynthList.SynthItems[this.synthId].SynthId, "4", this.leftSlotCategotyId, this.leftSlotItemId, this.leftSlotNum, "4", this.rightSlotCategotyId, this.rightSlotItemId, this.rightSlotNum);
      		// The button stays disabled until SetCheck runs again. That happens when the scene is
      		// shown anew or the synth is refused.
      		decideButton.GetComponent<SGButton>().isEnabled = false;
				}

				/// <summary>
				/// Plays the left, right and center animations 0.7 s apart, then after 1.5 s places
				/// a rainbow and turns on cloud spawning, shows the exclamation 1 s later for a
				/// special result, and 1 s after that starts the white fade; about 5.6 s in all
				/// before isSynth is cleared.
				/// </summary>
				private IEnumerator StartSynth ()
				{
				NetLog.Log.d( "***** SynthTopping.StartSynth" );
						// Stopping first makes each Play below start its clip from the beginning.
						toppingLeftAnime.Stop();
						toppingRightAnime.Stop();
						toppingCenterAnime.Stop();

						yield return new WaitForSeconds (0.7f);
						this.toppingLeft.GetComponent<Animation> ().animation.Play ();
						yield return new WaitForSeconds (0.7f);
						this.toppingRight.GetComponent<Animation> ().animation.Play ();
						yield return new WaitForSeconds (0.7f);
						this.toppingCenter.GetComponent<Animation> ().animation.Play ();

						yield return new WaitForSeconds (1.5f);
						// Resetting time makes the first clouds small, since CreateCloud scales by
						// it.
						this.time = 0;
						GameObject rainbow = (GameObject)Instantiate (this.rainbowObject);
						rainbow.transform.parent = cloudsAnimeWindow.transform;
						rainbow.transform.localScale = Vector3.one;
						rainbow.transform.localPosition = Vector3.zero;
						this.isGenerateCloud = true;

						yield return new WaitForSeconds (1);
						if (APISynthSynth.IsSpecial) {
								this.exclamation.SetActive (true); 
						}

						yield return new WaitForSeconds (1);
						whiteWall.GetComponent<SynthWhiteWall> ().FadeStart ();
						throwToppingAnime.SetActive (false);

						isSynth = false; 

				}

				/// <summary>
				/// Chooses the bubble prefab by synthId; any other id keeps whatever babbleObject
				/// already holds.
				/// </summary>
				public void CreateBabble ()
				{
						switch (this.synthId) {
						case 0:
								babbleObject = babbleGold;
								break;
						case 1:
								babbleObject = babbleSilver;
								break;
						case 2:
								babbleObject = babbleCopper;
								break;
						}
						// Spawns ten bubbles with a random position, scale 0.8 to 1.2 and velocity
						// taken from the position: px 50 and py 5 give dx 5 and dy 13. Each is
						// destroyed after one second.
						for (int i = 0; i < 10; i++) {
								GameObject babble = (GameObject)Instantiate (babbleObject);
								babble.transform.parent = this.transform;
								float px = Random.Range (-70f, 70f);
								float py = Random.Range (0f, 10);
								float s = Random.Range (8f, 12f) / 10;
								babble.transform.localPosition = new Vector3 (px, py, -1);
								babble.transform.localScale = new Vector3 (s, s);
								var b = babble.transform.GetComponent<SynthBabble> ();
								b.dx = px / 10;
								b.dy = py / 5 + 12;
								b.sprite.alpha -= Random.Range (0f, 0.2f);
								Destroy(babble, 1);
						}
				}

				public void CreateCloud ()
				{
						GameObject cloud = (GameObject)Instantiate (cloudObject);
						cloud.transform.parent = cloudsAnimeWindow.transform;
						cloud.transform.localScale = Vector3.one;
						// Clouds grow with the frame counter as 1 + time / 90, so a cloud made at
						// time 90 is twice and at time 180 three times the prefab size.
						float px = Random.Range (-150f, 150f);
						float py = Random.Range (250f, 400f);
						cloud.transform.localPosition = new Vector3 (px, py, 0);
						Vector3 scale = cloud.transform.localScale;
						float t = (float)time;
						cloud.transform.localScale = new Vector3 (scale.x * (1 + t / 90), scale.y * (1 + t / 90), 1);
				}

				public void CreateStar ()
				{
						GameObject star = (GameObject)Instantiate (starObject);
						star.transform.parent = cloudsAnimeWindow.transform;
						star.transform.localScale = Vector3.one;
						float px = Random.Range (-200f, 200f);
						float py = Random.Range (200f, 500f);
						star.transform.localPosition = new Vector3 (px, py, 0);
						Vector3 scale = star.transform.localScale;
						// Stars get a random scale between 0.2 and 0.6 of the prefab.
						float t = Random.Range (0.2f, 0.6f);
						star.transform.localScale = new Vector3 (scale.x * t, scale.y * t, 1);
				}

				public void AnimetionEnd ()
				{
						// Stops spawning and destroys every cloud, star and the rainbow under
						// cloudsAnimeWindow; deferred destruction keeps the indexed loop from
						// skipping children.
						this.isGenerateCloud = false;
						//雲と星と虹を削除する
						for (int i = 0; i < cloudsAnimeWindow.transform.childCount; i++) {
								Destroy (cloudsAnimeWindow.transform.GetChild (i).gameObject);
						}
						// Started by name, the same way as StartSynth.
						StartCoroutine ("WaitDialog");
				}

				private IEnumerator WaitDialog ()
				{
						// Waits half a second, then removes the input blocker and opens the result
						// dialog.
						yield return new WaitForSeconds (0.5f);
						Disabler.Hide ();
						ShowDialog (); 
				}

				/// <summary>
				/// Fills the result dialog from master data for the synthesized item, read with
				/// type "4", and picks a type icon by its category, with "kyo_icon_sonota" for any
				/// category other than "1" to "5".
				/// </summary>
				public void ShowDialog() {
						SoundManager.PlaySE ("se23");
						GameObject dialog = DialogManager.Instance.CreateDialog ("DialogSynthTopping");
						var main = dialog.GetComponent<DialogSynthTopping> ();
						main.Init (); 
						var item = StatusAccessor.Status.Master.GetItem<ItemTopping>("4",APISynthSynth.ItemId);
						main.Name =  item.ItemName;
						main.Price = item.SellPrice;
						main.Taste = item.Umasa;
						main.Count = APISynthSynth.Num;
						main.Description = item.Description;
						main.main = this;

			switch (APISynthSynth.CategoryId) {
			case "1":
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_guzai_niku";
				break;
			case "2":
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_guzai_gyokai";
				break;
			case "3":
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_guzai_yasai";
				break;
			case "4":
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_guzai_yakumi";
				break;
			case "5":
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_guzai_tyoumiryou";
				break;
			default:
				main.typeIcon.GetComponent<UISprite>().spriteName = "kyo_icon_sonota";
				break;
			}

						main.typeIcon.GetComponent<UISprite>().MakePixelPerfect();
						main.typeIcon.SetActive(false);
						main.typeIcon.SetActive(true);

						// The new-item icon stays visible only when this is the first time the
						// item was obtained.
						if(!APISynthSynth.IsFirst) {
							main.newIcon.SetActive(false);
						}

						UILabel label = dialog.transform.FindChild("Rarerank").GetComponent<UILabel>(); 
						label.text = item.RareRank.ToString();


						GameObject sprite = dialog.transform.FindChild("SpriteWindow").gameObject;
						// Loads the item's icon texture into the dialog's SpriteWindow child
						// without a callback.
						TextureLoader.LoadTexture (sprite, item.IconURL, null);

						DialogManager.Instance.Show (null, dialog, null, 0, false);
				}

				/// <summary>
				/// Does nothing while isSynth is set. Otherwise it stops StartSynth, which works by
				/// name because it was started with a string, hides the blocker and removes the
				/// scene.
				/// </summary>
				public void OnClose ()
				{
						if (!isSynth) {
								StopCoroutine ("StartSynth");
								Disabler.Hide ();
								RemoveSelf (new RamenPacket (string.Empty));
						}
				}

				public void PushCategoryButton ()
				{
						// Shows the category list at the current index; both handlers ignore an
						// index of -1.
						ListSelectDialog.InstantShow(categoryStr, OnSelectCategoryRule, categoryIndex, null);
				}

				public void PushSortButton ()
				{
						ListSelectDialog.InstantShow(sortStr, OnSelectSortRule, sortIndex, null);
				}

				/// <summary>
				/// Stores the category and updates its label, then rebuilds the list through the
				/// sort handler with the current sort index.
				/// </summary>
				public void OnSelectCategoryRule (int iSelectedIndex)
				{
						if (iSelectedIndex == -1) {
								return;
						}
						this.categoryIndex = iSelectedIndex;
						categoryLabel.text = categoryStr [categoryIndex];
						OnSelectSortRule(this.sortIndex);
				}
				
				/// <summary>
				/// Rebuilds the shown list in three steps: filter owned toppings by category,
				/// optionally filter by the first kana of their reading, then sort with
				/// non-combinable items kept at the end.
				/// </summary>
				public void OnSelectSortRule (int iSelectedIndex)
				{
						if (iSelectedIndex == -1) {
								return;
						}
						this.sortIndex = iSelectedIndex;
						sortLabel.text = sortStr [sortIndex];

						//カテゴリにそって未リストを作る
						toppingList.Clear ();
						for (int i = 0; i < APIToppingUserTopping.ItemCount; i++) {
								if (APIToppingUserTopping.ToppingItems [i].Count > 0) {
										// Category 0 and any index from 8 up take every owned
										// topping, 1 to 6 match SubCategoryId parsed as an int,
										// and 7 adds nothing; a non-numeric SubCategoryId makes
										// int.Parse throw.
										if (categoryIndex == 0 || categoryIndex >= 8) {
												toppingList.Add (APIToppingUserTopping.ToppingItems [i]);
										} else if (categoryIndex <= 6) {
												if(int.Parse(APIToppingUserTopping.ToppingItems [i].SubCategoryId) == categoryIndex) {
														toppingList.Add (APIToppingUserTopping.ToppingItems [i]);
												}
										}
								}
						}

						//リストにIDを加えていく
						List<ItemTopping> list = new List<ItemTopping>();
						foreach (var item in toppingList) {
								list.Add(StatusAccessor.Status.Master.GetItem<ItemTopping>(item.CategoryId, item.ItemId));
						}

						//カテゴリ名で絞る
						string word = string.Empty;
						// Indexes 8 to 17 keep only items whose ItemKana passes
						// SGUtils.StringFirstFilter for the chosen kana row.
						if (categoryIndex >= 8) {
								switch (categoryIndex) {//カテゴリ文字列
								case 8: 
										word = "あ";
										break;
								case 9: 
										word = "か";
										break;
								case 10: 
										word = "さ";
										break;
								case 11: 
										word = "た";
										break;
								case 12: 
										word = "な";
										break;
								case 13: 
										word = "は";
										break;
								case 14: 
										word = "ま";
										break;
								case 15: 
										word = "や";
										break;
								case 16: 
										word = "ら";
										break;
								case 17: 
										word = "わ";
										break;
								}

								//カテゴリ内でカタカナでフィルターをかけている
								for (int i = 0; i < list.Count; i++) {
										if (!SGUtils.StringFirstFilter (word, list [i].ItemKana)) {
												list.RemoveAt (i);
												// Stepping back after RemoveAt re-checks the item
												// that moved into slot i.
												i--;
										}
								}
						}

						// Each rule pushes non-combinable items to the end by shifting their key
						// by a large offset before comparing. For sortIndex 0, DisplayOrder 5
						// combinable against 3 non-combinable compares 5 with 100000003, so the
						// combinable item comes first.
						if (sortIndex == 0) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.DisplayOrder;
										int b = bItem.DisplayOrder;
										if (!aItem.IsCombinable) {
												a += 100000000;
										}
										if (!bItem.IsCombinable) {
												b += 100000000;
										}
										return  a - b;
								});
						} else if (sortIndex == 1) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.DisplayOrder;
										int b = bItem.DisplayOrder;
										if (!aItem.IsCombinable) {
												a -= 1000000000;
										}
										if (!bItem.IsCombinable) {
												b -= 1000000000;
										}
										return  b - a;
								});
						} else if (sortIndex == 2) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										string a = aItem.ItemKana;
										string b = bItem.ItemKana;
										if (!aItem.IsCombinable) {
												// In ascending kana order ん comes last, so the
												// prefix puts non-combinable items after the rest.
												a = "んんんんんん" + a;
										}
										if (!bItem.IsCombinable) {
												b = "んんんんんん" + b;
										}
										return  string.Compare (a, b);
								});
						} else if (sortIndex == 3) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										string a = aItem.ItemKana;
										string b = bItem.ItemKana;
										if (!aItem.IsCombinable) {
												// With the descending compare, the あ prefix makes
												// non-combinable items sort last.
												a = "ああああああ" + a;
										}
										if (!bItem.IsCombinable) {
												b = "ああああああ" + b;
										}
										return  string.Compare (b, a);
								});
						} else if (sortIndex == 4) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.Umasa;
										int b = bItem.Umasa;
										if (!aItem.IsCombinable) {
												a -= 1000000000;
										}
										if (!bItem.IsCombinable) {
												b -= 1000000000;
										}
										return  b - a;
								});
						} else if (sortIndex == 5) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.Umasa;
										int b = bItem.Umasa;
										if (!aItem.IsCombinable) {
												a += 10000000;
										}
										if (!bItem.IsCombinable) {
												b += 10000000;
										}
										return  a - b;
								});
						} else if (sortIndex == 6) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = (int)aItem.SellPrice;
										int b = (int)bItem.SellPrice;
										if (!aItem.IsCombinable) {
												a -= 1000000000;
										}
										if (!bItem.IsCombinable) {
												b -= 1000000000;
										}
										return  b - a;
								});
						} else if (sortIndex == 7) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = (int)aItem.SellPrice;
										int b = (int)bItem.SellPrice;
										if (!aItem.IsCombinable) {
												a += 1000000000;
										}
										if (!bItem.IsCombinable) {
												b += 1000000000;
										}
										return  a - b;
								});
						} else if (sortIndex == 8) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.HaveCount;
										int b = bItem.HaveCount;
										if (!aItem.IsCombinable) {
												a -= 1000000000;
										}
										if (!bItem.IsCombinable) {
												b -= 1000000000;
										}
										return  b - a;
								});
						} else if (sortIndex == 9) {
								list.Sort (delegate(ItemTopping aItem, ItemTopping bItem) {
										int a = aItem.HaveCount;
										int b = bItem.HaveCount;
										if (!aItem.IsCombinable) {
												a += 100000000;
										}
										if (!bItem.IsCombinable) {
												b += 100000000;
										}
										return  a - b;
								});
						}

						adapter.ClearItems ();
						// Resets the list panel to fixed position and clip values before refilling
						// it.
						adapter.gameObject.transform.localPosition = new Vector3(-297.5f, -450f, -1f);
						adapter.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(297.5f, 0, 720f, 240f);
						for (int i = 0; i < list.Count; i++) {
								// Maps each sorted master item back to its user entry by ItemId;
								// if two entries share an ItemId, Find returns the first each
								// time.
								adapter.items.Add (this.toppingList.Find (item => item.ItemId == list [i].ItemId));
						}

						adapter.ReloadItems ();
				}

				public override void PressBack ()
				{
						// The back key goes through OnClose, so it is also ignored during a synth.
						OnClose ();
				}

				public override void PresentBoxReceived ()
				{
						// Requests the topping list again; its answer re-applies the current
						// category and sort.
						APIToppingUserTopping.Exec (this, "0", 0, 0);
				}

}
