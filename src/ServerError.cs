/*
 * Maps numeric result codes from the game server to Japanese message strings. It also names each
 * code as a public int constant, so callers can compare a response against ERROR_RAMEN_SOLD_OUT
 * instead of 9202. A single lazily created instance owns one Dictionary<int, string>, which the
 * private constructor fills once; after that the table is only read. Callers reach it through
 * Instance and pass a code to GetError, which returns the stored text or a fallback string that
 * embeds the code. No call order is needed, because Instance builds the table before GetError can
 * be reached.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Two lists here must be kept in step by hand: the constants that callers compare against, and the
/// constructor's table that supplies the display text. Adding a constant does not add a message,
/// and adding a message does not add a constant, so each side is edited on its own.
/// </summary>
public class ServerError
{
	/// <summary>サーバーが返してくるエラーコード説明</summary>
	///
	/// [ 0 ] ～ [ 99 ]
	///
	/// 正常 [ 0 ]	処理に成功した場合
	///
	/// [ 900 ] ～ [ 999 ]
	///
	/// 作り直し [ 900 ]	食べようとしたラーメンは既に作り直されたとき
	///
	/// 不正な言葉 [ 910 ]	不正な言葉を送信したとき(ラーメン屋の名前など)
	///
	/// ステージングサーバへ再度接続 [ 912 ]	現在デバッグで使用しているサーバと、ログインを行ったサーバが違う場合
	///
	/// DeNAのAPIがタイムアウトした場合または契約エラー [ 920 ]	DeNAのAPIがタイムアウトした場合または契約エラー
	///
	/// ログイントークンの再生成に失敗した場合 [ 931 ]	ログイントークンの再生成に失敗した場合
	///
	/// 検索結果が見つからないラーともの場合 [ 940 ]	検索結果が見つからないラーともの場合
	///
	/// 招待は１度しかできない [ 941 ]	招待は１度しかできない
	///
	/// 既に入力済のキャンペーンコードです [ 942 ]	既に入力済のキャンペーンコードです
	///
	/// 無効なキャンペーンコードです [ 943 ]	無効なキャンペーンコードです
	///
	/// サーバのメンテナンス中です [ 3000 ]	サーバのメンテナンス中です
	///
	/// その他の機能がメンテナンス中です [ 3001 ]	その他の機能がメンテナンス中です
	///
	/// サーバ混雑のためログインできません [ 3002 ]	サーバ混雑のためログインできません
	///
	/// サーバーが応答しなかったためログイン失敗 [ 3003 ]	サーバーが応答しなかったためログイン失敗
	///
	/// まだ利用できないサービスです [ 4000 ]	まだ利用できないサービスです
	///
	/// 別の端末にユーザデータを移行したためプレイできません 【 4001] 別の端末にユーザデータを移行したためプレイできません
	///
	/// 現在のユーザと同じユーザは引き継ぎできません 【4100】 現在のユーザと同じユーザは引き継ぎできません
	///
	/// 引き継ぎ ID かパスワードが間違っています 【4101】 引き継ぎ ID かパスワードが間違っています
	///
	/// 入力されたパスワードと確認パスワードが一致していません 【4102】 入力されたパスワードと確認パスワードが一致していません
	///
	/// 引き継ぎパスワードの期限が切れています 【4103】 引き継ぎパスワードの期限が切れています
	///
	/// 使用できない文字が使用されています 【4104】 使用できない文字が使用されています
	///
	/// 8文字以下のパスワードが使用されています 【4105】 8文字以下のパスワードが使用されています
	///
	/// 16文字以上のパスワードが使用されています 【4106】 16文字以上のパスワードが使用されています
	///
	/// 引き継ぎパスワードが登録されていません 【4107】 引き継ぎパスワードが登録されていません
	///
	/// ユーザーＩＤが違うためラーコインを購入できません 【5025】 ユーザーＩＤが違うためラーコインを購入できません
	///
	/// プロダクト名がわからない 【5027】 プロダクト名がわからない
	///
	/// これ以上ラーコインを購入できません。 【5028】 これ以上ラーコインを購入できません。
	///
	/// 無効なレシートです 【5030】 無効なレシートです
	///
	/// 課金サーバから応答がありません、一度アプリケーションを終了して、再起動してください。 【5031】 課金サーバから応答がありません、一度アプリケーションを終了して、再起動してください。
	///
	/// アイテム・ラーコインは購入に成功していました、購入したアイテム・ラーコインを確認してください。 【5032】 アイテム・ラーコインは購入に成功していました、購入したアイテム・ラーコインを確認してください。
	///
	/// AndroidMarket上レシートが不正 【5033】 AndroidMarket上レシートが不正
	///
	/// すでに使われているトークンID 【5034】 すでに使われているトークンID
	///
	/// AndroidMarket上での内部エラー 【5035】 AndroidMarket上での内部エラー
	///
	/// レベル制限により、購入できません 【5036】 レベル制限により、購入できません
	///
	/// 課金できない期間です 【5037】 課金できない期間です
	///
	/// 購入回数上限のため、購入できません 【5038】 購入回数上限のため、購入できません
	///
	/// 無効な購入パターンIDです 【5039】 無効な購入パターンIDです
	///
	/// ラーメンタワーのイベントは終了しました 【6900】 TOWEREVENT_HAS_END
	///
	/// タワー攻略中にラーメンを作ろうとした 【6910】 MAKERAMEN_WHEN_BOSS_APPEARED
	///
	/// ボスが逃げてラーメンが復活していない 【6911】 TOWERBOSS_DISAPPEARED
	///
	/// 他の人がボスを退治した 【6912】 SOMEONE_KILLED_TOWERBOSS
	///
	/// 既に売り切れている 【6913】 ERROR_TOWER_ALREADY_SOLD_OUT
	///
	/// [ 9000 ] ～ [ 9999 ]
	///
	/// DB系のエラー [ 9000 ]	DB系のエラー
	///
	/// DeNAのAPIアクセス時のエラー　[ 9001 ]	DeNAのAPIアクセス時のエラー　
	///
	/// バージョンが違うため、起動できない　[ 9012 ]	バージョンが違うため、起動できない　
	///
	/// G3Codecの復号化失敗　[ 9011 ]	G3Codecの復号化失敗　
	///
	/// 古いバージョンがあります、ストアページよりアプリのアップデートをお願いいたします　[ 9010 ]	古いバージョンがあります、ストアページよりアプリのアップデートをお願いいたします　
	///
	/// パラメータが不正 [ 9020 ]	パラメータが不正
	///
	/// 時間が不正 [ 9021 ]	時間が不正
	///
	/// キンカが足りない [ 9050 ]	キンカが足りない
	///
	/// 名声ptが足りない [ 9051 ]	名声ptが足りない
	///
	/// アクティブなゲームサーバが見つからない(ダウンしている) [ 9100 ]	アクティブなゲームサーバが見つからない(ダウンしている)
	///
	/// 認証キーのエンコードに失敗 [ 9101 ]	認証キーのエンコードに失敗
	///
	/// 認証キーのデコードに失敗 [ 9102 ]	認証キーのデコードに失敗
	///
	/// 認証キーのタイムアウト [ 9103 ]	認証キーのタイムアウト
	///
	/// 拒否ユーザ [ 9104 ]	拒否ユーザ
	///
	/// ユーザが見つからない [ 9105 ]	ユーザが見つからない
	///
	/// ログインしてから時間が経過したのでログインし直して下さい(セッションがタイムアウトしている) [ 9106 ]	ログインしてから時間が経過したのでログインし直して下さい(セッションがタイムアウトしている)
	///
	/// サーバ初期化中 [ 9107 ]	サーバ初期化中
	///
	/// エントリサーバとのリンクが切断された [ 9108 ]	エントリサーバとのリンクが切断された
	///
	/// ラーともが店舗準備中→タップ不可能にしてメッセージを表示 [ 9109 ]	ラーともが店舗準備中→タップ不可能にしてメッセージを表示
	///
	/// 今のログイン状態では呼びだせないAPI [ 9110 ]	今のログイン状態では呼びだせないAPI
	///
	/// 別のクライアントでログインされた [ 9111 ]	別のクライアントでログインされた
	///
	/// ソーシャル側のユーザIDが空で送られてきた [ 9112 ]	ソーシャル側のユーザIDが空で送られてきた
	///
	/// ラーとも[ "ラーとも" のデータが見つからない [ 9113 ]	ラーとも[ "ラーとも" のデータが見つからない
	///
	/// 店舗が見つからない(エントリしてくるときなど) [ 9200 ]	店舗が見つからない(エントリしてくるときなど)
	///
	/// ガッツが足りない(杯数変更のとき) [ 9201 ]	ガッツが足りない(杯数変更のとき)
	///
	/// ラーメンが売り切れ(作ってる数とガッツがマイナスになった状態で作ろうとしたときも) [ 9202 ]	ラーメンが売り切れ(作ってる数とガッツがマイナスになった状態で作ろうとしたときも)
	///
	/// ラーメンが見つからない(食べようとしている時) [ 9203 ]	ラーメンが見つからない(食べようとしている時)
	///
	/// 前の行動が終わってないときに行動を開始しようとした [ 9210 ]	前の行動が終わってないときに行動を開始しようとした
	///
	/// 和解ポイントが足りない [ 9211 ]	和解ポイントが足りない
	///
	/// 不正な行動タイプ [ 9212 ]	不正な行動タイプ
	///
	/// 不正な行動( 2回同じ認証キーで行動しようとしたとき, start.api を呼んでいないのに end.api を叩いたとき)  [ 9213 ]	不正な行動( 2回同じ認証キーで行動しようとしたとき, start.api を呼んでいないのに end.api を叩いたとき) 
	///
	/// 行動の時間切れ [ 9214 ]	行動の時間切れ
	///
	/// 不正な行動結果 [ 9215 ]	不正な行動結果
	///
	/// ガッツ鍵が不正 [ 9216 ]	ガッツ鍵が不正
	///
	/// 行動鍵ユーザと実際のユーザが一致しない [ 9217 ]	行動鍵ユーザと実際のユーザが一致しない
	///
	/// 店舗名が長すぎ [ 9218 ]	店舗名が長すぎ
	///
	/// バイトが多すぎ [ 9219 ]	バイトが多すぎ
	///
	/// アルバイトが足りない [ 9220 ]	アルバイトが足りない
	///
	/// 出勤できないアルバイト [ 9221 ]	出勤できないアルバイト
	///
	/// 同時出勤禁止アルバイト [ 9222 ]	同時出勤禁止アルバイト
	///
	/// 内装が見つからない [ 9250 ]	内装が見つからない
	///
	/// このエリアでは使用できない内装 [ 9251 ]	このエリアでは使用できない内装
	///
	/// 変えようとした内装は今使っている内装と同じ [ 9252 ]	変えようとした内装は今使っている内装と同じ
	///
	/// 内装がロックされている [ 9253 ]	内装がロックされている
	///
	/// すでにロック解除した内装 [ 9254 ]	すでにロック解除した内装
	///
	/// プレゼントが見つからない [ 9300 ]	プレゼントが見つからない
	///
	/// フリープレゼントできる最大人数を超えている [ 9301 ]	フリープレゼントできる最大人数を超えている
	///
	/// 自分にプレゼント [ 9302 ]	自分にプレゼント
	///
	/// 同じキーでプレゼントを登録した [ 9303 ]	同じキーでプレゼントを登録した
	///
	/// 自分宛のプレゼントではない [ 9304 ]	自分宛のプレゼントではない
	///
	/// プレゼント可能レベルに達していない [ 9305 ]	プレゼント可能レベルに達していない
	///
	/// プレゼント不可能なアイテム [ 9306 ]	プレゼント不可能なアイテム
	///
	/// 正しいプレゼント鍵が一つもない [ 9307 ]	正しいプレゼント鍵が一つもない
	///
	/// 本日すでにプレゼント済みのユーザがいる [ 9308 ]	本日すでにプレゼント済みのユーザがいる
	///
	/// 今日はもうプレゼントを贈れない [ 9309 ]	今日はもうプレゼントを贈れない
	///
	/// 今日はもうその人には贈れない [ 9310 ]	今日はもうその人には贈れない
	///
	/// ラーともになってからしばらくはプレゼントを送ることが出来ません。 [ 9311 ]	ラーともになってからしばらくはプレゼントを送ることが出来ません。
	///
	/// 既に招待したユーザです [ 9350 ]	既に招待したユーザです
	///
	/// 指定されたガチャIDがガチャマスタにない [ 9400 ]	指定されたガチャIDがガチャマスタにない
	///
	/// 指定されたガチャはその通貨では購入できない [ 9401 ]	指定されたガチャはその通貨では購入できない
	///
	/// ユーザのレベルが足りない [ 9402 ]	ユーザのレベルが足りない
	///
	/// ラーメンが足りない [ 9450 ]	ラーメンが足りない
	///
	/// 対戦相手が見つからない [ 9451 ]	対戦相手が見つからない
	///
	/// 対戦キーで指定した対戦が見つからない [ 9452 ]	対戦キーで指定した対戦が見つからない
	///
	/// 対戦IDで指定した対戦が見つからない [ 9453 ]	対戦IDで指定した対戦が見つからない
	///
	/// 存在しないアイテム [ 9500 ]	存在しないアイテム
	///
	/// アイテムの所持数がオーバーした [ 9501 ]	アイテムの所持数がオーバーした
	///
	/// ラーコロのインスタンスが見つからない [ 9521 ]	ラーコロのインスタンスが見つからない
	///
	/// ラーコロがエントリ期間ではない [ 9522 ]	ラーコロがエントリ期間ではない
	///
	/// ラーコロにエントリ済み [ 9523 ]	ラーコロにエントリ済み
	///
	/// エントリ人数が最大値に達した [ 9524 ]	エントリ人数が最大値に達した
	///
	/// エントリしていない [ 9525 ]	エントリしていない
	///
	/// まだマッチング前(もしくは終了した開催) [ 9526 ]	まだマッチング前(もしくは終了した開催)
	///
	/// 指定ユーザがエントリしていない [ 9527 ]	指定ユーザがエントリしていない
	///
	/// グループが一致しない [ 9528 ]	グループが一致しない
	///
	/// 同一チームのユーザに攻撃しようとした [ 9529 ]	同一チームのユーザに攻撃しようとした
	///
	/// 状態がバトル中ではない [ 9530 ]	状態がバトル中ではない
	///
	/// 相手のラー玉がない [ 9531 ]	相手のラー玉がない
	///
	/// 結果発表期間ではない [ 9532 ]	結果発表期間ではない
	///
	/// 名声pt交換所で売ってない商品を購入しようとした [ 9533 ]	名声pt交換所で売ってない商品を購入しようとした
	///
	/// 名声pt交換所で売っている商品ですが期間外です [ 9534 ]	名声pt交換所で売っている商品ですが期間外です
	///
	/// 魂ゲージが足りない [ 9535 ]	魂ゲージが足りない
	///
	/// チャットの発言が不適切 [ 9536 ]	チャットの発言が不適切
	///
	/// 既に新ラーともに引き継ぎ済み [ 9600 ]	既に新ラーともに引き継ぎ済み
	///
	/// 既にラーともリクエスト送信済み(受信済み) [ 9601 ]	既にラーともリクエスト送信済み(受信済み)
	///
	/// 既にラーとも [ 9602 ]	既にラーとも
	///
	/// ラーとも抹消済み [ 9603 ]	ラーとも抹消済み
	///
	/// ラーともでない [ 9604 ]	ラーともでない
	///
	/// リクエストを受けていない [ 9605 ]	リクエストを受けていない
	///
	/// 自分のラーとも枠がいっぱい [ 9606 ]	自分のラーとも枠がいっぱい
	///
	/// 相手のラーとも枠がいっぱい [ 9607 ]	相手のラーとも枠がいっぱい
	///
	/// 合成鍋が見つからない [ 9620 ]	合成鍋が見つからない
	///
	/// 鍋用肉塊が足りない [ 9621 ]	鍋用肉塊が足りない
	///
	/// 投入アイテムの個数が足りない [ 9622 ]	投入アイテムの個数が足りない
	///
	/// 合成できないアイテム(合成不能フラグの立っているアイテム。稀少性が高く量産すると流通量が増えてしまう) [ 9623 ]	合成できないアイテム(合成不能フラグの立っているアイテム。稀少性が高く量産すると流通量が増えてしまう)
	///
	/// 投入アイテムの個数が多すぎ [ 9624 ]	投入アイテムの個数が多すぎ
	///
	/// 合成に失敗しました(マスタの設定が正しければ発生しない) [ 9625 ]	合成に失敗しました(マスタの設定が正しければ発生しない)
	///
	/// 終業後のバイトを出勤させようとした。 [ 9660 ]	終業後のバイトを出勤させようとした。
	///
	/// 修行の開催がない [ 9701 ]	修行の開催がない
	///
	/// エリアがない [ 9702 ]	エリアがない
	///
	/// 都道府県がない [ 9703 ]	都道府県がない
	///
	/// 挑戦中に他の都道府県に挑戦しようとした ERROR_CHALLENGING	挑戦中に他の都道府県に挑戦しようとした
	///
	/// 挑戦していない ERROR_NOT_CHALLENGE	挑戦していない
	///
	/// オープンしていないエリアの都道府県に挑戦しようとした ERROR_AREA_NOT_OPEN	オープンしていないエリアの都道府県に挑戦しようとした
	///
	/// キャンペーン中でないエリアの都道府県タイムアタックに挑戦しようとした ERROR_AREA_OUT_OF_CAMPAIGN	キャンペーン中でないエリアの都道府県タイムアタックに挑戦しようとした
	///
	/// タイムアタックの条件を満たしていない ERROR_CANT_CHALLENGE_TA	タイムアタックの条件を満たしていない
	///
	/// 送信回数が残っていない ERROR_NOT_ENOUGH_SEND_NUM	送信回数が残っていない
	///
	/// 誰かにプレゼントが届いていない ERROR_NO_BOTTLE	誰かにプレゼントが届いていない
	///
	/// 指定されたIDの誰かにプレゼントが存在しない ERROR_BOTTLE_NOT_FOUND	指定されたIDの誰かにプレゼントが存在しない
	///
	/// 開封していないプレゼント ERROR_BOTTLE_NOT_OPEN	開封していないプレゼント
	///
	/// 既にお礼済み ERROR_ALREADY_SEND_THANKS	既にお礼済み
	///
	/// SPゲストのイベントが見つからない [ 9751 ]	SPゲストのイベントが見つからない
	///
	/// SPゲストのインスタンスが見つからない [ 9752 ]	SPゲストのインスタンスが見つからない
	///
	/// スタミナは最大 [ 9753 ]	スタミナは最大
	///
	/// 金のにんにくが足りない [ 9754 ]	金のにんにくが足りない
	///
	/// ガチャポイントが足りない [ 9755 ]	ガチャポイントが足りない
	///
	/// スタミナが足りない [ 9756 ]	スタミナが足りない
	///
	/// スープ、麺、具材が足りない [ 9757 ]	スープ、麺、具材が足りない
	///
	/// 攻撃権がない [ 9758 ]	攻撃権がない
	///
	/// SPゲストは既に満足してお帰り [ 9759 ]	SPゲストは既に満足してお帰り
	///
	/// 応援要請済み [ 9760 ]	応援要請済み
	///
	/// SPゲストはまだ満足していない [ 9761 ]	SPゲストはまだ満足していない
	///
	/// 総満足が報酬がもらえる値に達していない [ 9762 ]	総満足が報酬がもらえる値に達していない
	///
	/// 応援要請ができない(まだSPゲストを1度ももてなしてない) [ 9763 ]	応援要請ができない(まだSPゲストを1度ももてなしてない)
	///
	/// SPゲストは既にお帰り [ 9764 ]	SPゲストは既にお帰り
	///
	/// 攻撃するラーメンの杯数が多すぎ [ 9765 ]	攻撃するラーメンの杯数が多すぎ
	///
	/// 応援要請しようとしたがラーともが誰もいなかった [ 9766 ]	応援要請しようとしたがラーともが誰もいなかった
	///
	/// 報酬を受け取り済み [ 9767 ]	報酬を受け取り済み
	///
	/// 報酬を受け取れるのに check_no_prize.api が呼ばれた [ 9768 ]	報酬を受け取れるのに check_no_prize.api が呼ばれた
	///
	/// request に含まれる、 rb_id と rb_ins_id の組み合わせに整合性がありません [ 9769 ]	request に含まれる、 rb_id と rb_ins_id の組み合わせに整合性がありません
	///
	/// 登録されていないサーバ [ 9900 ]	登録されていないサーバ
	///
	/// 登録されていないサーバID [ 9901 ]	登録されていないサーバID
	///
	/// 管理ツール⇔ゲームサーバ間でHTTPレスポンスエラーが発生 [ 9910 ]	管理ツール⇔ゲームサーバ間でHTTPレスポンスエラーが発生
	///
	/// 管理ツール⇔ゲームサーバ間でHTTPI/Oエラーが発生 [ 9911 ]	管理ツール⇔ゲームサーバ間でHTTPI/Oエラーが発生
	///
	/// その他のエラー [ 9999 ]	その他のエラー
	///
	/// お金が足りません [6100]	お金が足りません
	///
	/// アイテムを持ってない [6101]	アイテムを持ってない
	///
	/// 商品棚がない [6102]	商品棚がない
	///
	/// レアリティ別最大スロット数情報がない [6128]	レアリティ別最大スロット数情報がない
	///
	/// スロット最大数を越える [6103]	スロット最大数を越える
	///
	/// 使用しているスロット [6104]	使用しているスロット
	///
	/// スロットがない [6106]	スロットがない
	///
	/// 店舗情報がない [6107]	店舗情報がない
	///
	/// レベル別最大スロット数情報がない [6108]	レベル別最大スロット数情報がない
	///
	/// ユーザーステータス情報がない [6109]	ユーザーステータス情報がない
	///
	/// ユーザーアイテムがない [6110]	ユーザーアイテムがない
	///
	/// ユーザーアイテムが足りない [6111]	ユーザーアイテムが足りない
	///
	/// 購入処理失敗 [6112]	購入処理失敗
	///
	/// 既に持っているアイテム [6113]	既に持っているアイテム
	///
	/// おしらせが見つからない [6114]	おしらせが見つからない
	///
	/// イベントログ情報がない [6115]	イベントログ情報がない
	///
	/// ミッションクリア条件情報がない [6116]	ミッションクリア条件情報がない
	///
	/// カテゴリーIDの範囲外 [6117]	カテゴリーIDの範囲外
	///
	/// クリア済み [6118]	クリア済み
	///
	/// ユーザースロット情報がない [6119]	ユーザースロット情報がない
	///
	/// ユーザー店舗情報がない [6120]	ユーザー店舗情報がない
	///
	/// 店舗テンプレートがない [6121]	店舗テンプレートがない
	///
	/// アルバイトが登録されていない [6122]	アルバイトが登録されていない
	///
	/// 陳列する商品がない [6123]	陳列する商品がない
	///
	/// ミッションカウンタ情報がない [6124]	ミッションカウンタ情報がない
	///
	/// 最大雇用者数を越えている [6125]	最大雇用者数を越えている
	///
	/// 文字数オーバーです [6126]	文字数オーバーです
	///
	/// ミッションアイテム情報がない [6127]	ミッションアイテム情報がない
	///
	/// 具材がない[6200]	具材がない
	///
	/// ラーメンがない[6201]	ラーメンがない
	///
	/// アバターがない[6202]	アバターがない
	///
	/// スープレシピがない[6203]	スープレシピがない
	///
	/// ミッションがない[6204]	ミッションがない
	///
	/// 麺がない[6205]	麺がない
	///
	/// スープがない[6206]	スープがない
	///
	/// アイテムがない[6207]	アイテムがない
	///
	/// 削除対象のアイテムがない[6208]	削除対象のアイテムがない
	///
	/// アルバイトがない[6209]	アルバイトがない
	///
	/// ユーザーアイテム一覧取得失敗[6303]	ユーザーアイテム一覧取得失敗
	///
	/// ユーザーアルバイト一覧取得失敗[6304]	ユーザーアルバイト一覧取得失敗
	///
	/// ユーザー麺一覧取得失敗[6305]	ユーザー麺一覧取得失敗
	///
	/// ユーザースープ一覧取得失敗[6306]	ユーザースープ一覧取得失敗
	///
	/// ユーザー作成中スープ一覧取得失敗[6307]	ユーザー作成中スープ一覧取得失敗
	///
	/// ユーザースープレシピ一覧取得失敗[6308]	ユーザースープレシピ一覧取得失敗
	///
	/// ユーザー具材一覧取得失敗[6309]	ユーザー具材一覧取得失敗
	///
	/// ユーザー完成スープ一覧取得失敗[6310]	ユーザー完成スープ一覧取得失敗
	///
	/// アイテムのアンロック失敗[6311]	アイテムのアンロック失敗
	///
	/// ラーメン追加失敗[6312]	ラーメン追加失敗
	///
	/// ユーザーアバター編集失敗[6400]	ユーザーアバター編集失敗
	///
	/// ユーザーアルバイト状態変更失敗[6401]	ユーザーアルバイト状態変更失敗
	///
	/// NPCデータの取得に失敗しました [6402]	NPCデータの取得に失敗しました
	///
	/// スープ作成に失敗しました [6403]	スープ作成に失敗しました
	///
	/// 存在しないスープレシピ[6501]	存在しないスープレシピ
	///
	/// 存在しない麺[6502]	存在しない麺
	///
	/// 存在しないスープ[6503]	存在しないスープ
	///
	/// 存在しない具材[6504]	存在しない具材
	///
	/// 存在しないアイテム[6505]	存在しないアイテム
	///
	/// 存在しないアルバイト[6506]	存在しないアルバイト
	///
	/// 存在しないアバター[6507]	存在しないアバター
	///
	/// 存在しないラーメン[6508]	存在しないラーメン
	///
	/// 既にスープは完成しています[5005]	既にスープは完成しています
	///
	/// すでに完成しているよ![6601]	すでに完成しているよ!
	///
	/// 配達データが見つからない[9631]	ERROR_DELIVERY_TASK_NOTFOUND
	///
	private static ServerError instance_;
	/// <summary>
	/// Keyed by the raw result code. Only the constructor fills it and only GetError reads it, so
	/// its contents stay fixed once Instance has been touched.
	/// </summary>
	private Dictionary<int, string> dictionary_;
	/// <summary>
	/// Zero is the success code, and it still has a table entry, so GetError(0) returns a
	/// normal-status text rather than the unknown-code fallback.
	/// </summary>
	public const int SUCCESS = 0;
	/// <summary>
	/// The 900-range codes cover single game conditions: a ramen that was remade before it could be
	/// eaten, a rejected word, a token refresh failure, a friend search with no hit, and campaign
	/// code checks.
	/// </summary>
	public const int ERROR_RAMEN_DELETED = 900;
	public const int ERROR_NGWORD = 910;
	/// <summary>
	/// 912 is declared but the constructor never adds it, so GetError(912) returns "ERROR_UNKNOWN:
	/// code = 912"; a caller that wants friendlier text for it has to supply its own.
	/// </summary>
	public const int ERROR_RECONNECT_STAGING = 912;
	/// <summary>
	/// 920 and 9001 carry texts about an API timeout and an API access error; they are separate
	/// codes, one in the 900 range and one in the 9000 range.
	/// </summary>
	public const int ERROR_DENA_API_TIMEOUT = 920;
	public const int ERROR_REFRESH_TOKEN = 931;
	public const int ERROR_SEARCH_FRIEND_NOT_FOUND = 940;
	public const int ERROR_INVITATION_ONLY_ONCE = 941;
	public const int ERROR_ALREADY_INPUT_CCODE = 942;
	public const int ERROR_INVALID_CCODE = 943;
	/// <summary>
	/// 946 is also absent from the table and falls back the same way. Three distinct codes concern
	/// invitations: 941 for inviting more than once, 9350 for an already invited user, and this
	/// one, so a check against one of them does not match the others.
	/// </summary>
	public const int ERROR_ALREADY_INVITED = 946;
	/// <summary>
	/// 3000 to 3003 describe maintenance and congestion. 3000 and 3001 get the identical multi-line
	/// maintenance text, so the player sees no difference between them, even though callers can
	/// still branch on the number.
	/// </summary>
	public const int ERROR_ALL_SERVER_MAINTENANCE = 3000;
	public const int ERROR_SERVER_MAINTENANCE = 3001;
	public const int ERROR_SERVER_BUSY = 3002;
	public const int ERROR_SERVER_BUSY_LIMIT = 3003;
	/// <summary>
	/// 4000 marks a service that is not yet available; 4001 means the user data was moved to
	/// another device, after which play is refused.
	/// </summary>
	public const int ERROR_SERVICE_UNAVAILABLE = 4000;
	public const int ERROR_MOVE_MOVED = 4001;
	/// <summary>
	/// 4100 to 4107 report account-transfer problems: the same user, a wrong ID or password, a
	/// mismatched confirmation, an expired password, invalid characters, and a password that is too
	/// short, too long or not registered. The table texts for 4105 and 4106 say only "too short"
	/// and "too long", without any length figure.
	/// </summary>
	public const int ERROR_MOVE_SAME_USER = 4100;
	public const int ERROR_MOVE_BAD_ID_OR_PASS = 4101;
	public const int ERROR_MOVE_CONFIRM_PASS = 4102;
	public const int ERROR_MOVE_EXPIRED_PASS = 4103;
	public const int ERROR_MOVE_INVALID_CHAR = 4104;
	public const int ERROR_MOVE_PASS_IS_SHORT = 4105;
	public const int ERROR_MOVE_PASS_IS_LONG = 4106;
	public const int ERROR_MOVE_NOT_EXISTS_PASS = 4107;
	/// <summary>
	/// 5025 to 5039 cover coin purchases and receipt checks. 5026 belongs to this range but is
	/// declared near the end of the list and added in the middle of the table, so look codes up by
	/// value, not by position.
	/// </summary>
	public const int ERROR_RACOIN_ILLEGAL_USER = 5025;
	public const int ERROR_RACOIN_UNKNOWN_PRODUCT = 5027;
	public const int ERROR_RACOIN_TOO_MUCH = 5028;
	public const int ERROR_RACOIN_INVALID_RECEIPT = 5030;
	public const int ERROR_RACOIN_APPLE_DONT_RES = 5031;
	/// <summary>
	/// 5032 and 5034 share one text telling the player the purchase had already succeeded and
	/// asking them to check what they bought. Both therefore read as a completed purchase rather
	/// than a failure. In the same way, 5030 and 5033 share the invalid-receipt text.
	/// </summary>
	public const int ERROR_RACOIN_ALREADY_USED = 5032;
	public const int ERROR_ANDROID_ILLEGAL_RECEIPT = 5033;
	public const int ERROR_RACOIN_ANDROID_ALREADY_USED = 5034;
	public const int ERROR_RACOIN_ANDROID_INTERNAL_ERROR = 5035;
	/// <summary>
	/// 5037 and 5039 share a text asking the player to tap close and fetch fresh information. 5036
	/// and 5038 name their cause explicitly: the level range and the purchase-count limit.
	/// </summary>
	public const int ERROR_PURCHASE_LEVEL_OUT_OF_RANGE = 5036;
	public const int ERROR_PURCHASE_DATE_OUT_OF_RANGE = 5037;
	public const int ERROR_PURCHASE_LIMIT = 5038;
	public const int ERROR_INVALID_PATTERN_ID = 5039;
	/// <summary>
	/// The 6900 block covers the tower event. 6902 has no table entry and falls back to the
	/// unknown-code text. 6911 and 6912 share one text, and the related 6913 is declared further
	/// down beside the other late additions.
	/// </summary>
	public const int ERROR_TOWEREVENT_HAS_END = 6900;
	public const int ERROR_TOWER_NOT_ENTRY = 6902;
	public const int ERROR_MAKERAMEN_WHEN_BOSS_APPEARED = 6910;
	public const int ERROR_TOWERBOSS_DISAPPEARED = 6911;
	public const int ERROR_SOMEONE_KILLED_TOWERBOSS = 6912;
	/// <summary>
	/// Codes from 9000 up are server-side failures and rule checks. The header notes treat 9000 to
	/// 9999 as one range, but the declarations below split it by feature.
	/// </summary>
	public const int ERROR_DB = 9000;
	public const int ERROR_DENA_API = 9001;
	/// <summary>
	/// 9010 and 9012 both concern versions but map to different texts: 9010 asks the player to
	/// update the app from the store page, while 9012 only says the app cannot start because the
	/// version differs.
	/// </summary>
	public const int ERROR_OLD_API_VERSION = 9010;
	public const int ERROR_G3_DECODE_FAILURE = 9011;
	public const int ERROR_NEW_API_VERSION = 9012;
	/// <summary>
	/// 9020 and 9021 reject a bad parameter and a bad time value, per their table texts.
	/// </summary>
	public const int ERROR_ILLEGAL_PARAM = 9020;
	public const int ERROR_ILLEGAL_TIME = 9021;
	/// <summary>
	/// 9050 and 9051 report shortages of the two resources named in their texts, キンカ and 名声pt.
	/// </summary>
	public const int ERROR_NOT_ENOUGH_GOLD = 9050;
	public const int ERROR_NOT_ENOUGH_FAME_PT = 9051;
	/// <summary>
	/// 9100 to 9113 cover login and session state: no active game server, failures to encode,
	/// decode or keep alive the auth key, refused or unknown users, server initialization, a lost
	/// entry-server link, and a login from another client.
	/// </summary>
	public const int ERROR_GAME_SERVER_NOT_FOUND = 9100;
	public const int ERROR_AUTHKEY_ENCODE_FAILURE = 9101;
	public const int ERROR_AUTHKEY_DECODE_FAILURE = 9102;
	public const int ERROR_AUTHKEY_EXPIRED = 9103;
	public const int ERROR_REJECTED_USER = 9104;
	public const int ERROR_USER_NOT_FOUND = 9105;
	/// <summary>
	/// Whatever its name suggests, 9106's table text is the session-timeout message asking the
	/// player to log in again, so callers showing it should treat it as a re-login prompt.
	/// </summary>
	public const int ERROR_ILLEGAL_USER = 9106;
	public const int ERROR_SERVER_INITIALIZING = 9107;
	public const int ERROR_ENTRY_SERVER_FAILURE = 9108;
	public const int ERROR_FRIEND_USER_PREPARING = 9109;
	public const int ERROR_ACCESS_NOT_ACCEPT = 9110;
	public const int ERROR_ANOTHER_INSTANCE = 9111;
	/// <summary>
	/// 9112 means the social-side user ID arrived empty; 9113's table text adds that it occurs when
	/// moving to a friend's shop, which the header note does not mention.
	/// </summary>
	public const int ERROR_MUID_IS_NULL = 9112;
	public const int ERROR_FRIEND_NOT_FOUND = 9113;
	/// <summary>
	/// The 9200 block governs shop visits and timed actions: a missing shop, not enough guts,
	/// sold-out or missing ramen, and the rules of the start and end action sequence.
	/// </summary>
	public const int ERROR_SHOP_NOT_FOUND = 9200;
	public const int ERROR_NOT_ENOUGH_GUT = 9201;
	public const int ERROR_RAMEN_SOLD_OUT = 9202;
	public const int ERROR_RAMEN_NOT_FOUND = 9203;
	public const int ERROR_CANT_START_ACTION = 9210;
	public const int ERROR_NOT_ENOUGH_POINT = 9211;
	public const int ERROR_ILLEGAL_ACTION_TYPE = 9212;
	/// <summary>
	/// 9213 is returned for an action that reuses the same auth key twice. The header note also
	/// lists calling end.api without start.api, but the table text mentions only the reused key.
	/// </summary>
	public const int ERROR_ILLEGAL_ONETIME = 9213;
	public const int ERROR_ACTION_TIMEOUT = 9214;
	public const int ERROR_INVALID_ACTION_RESULT = 9215;
	public const int ERROR_INVALID_GUT_KEY = 9216;
	public const int ERROR_INVALID_ACTION_USER = 9217;
	public const int ERROR_SHOP_NAME_TOO_LONG = 9218;
	/// <summary>
	/// 9219 to 9222 check the part-time worker setup: too many, too few, a worker who cannot work,
	/// and workers who may not work at the same time.
	/// </summary>
	public const int ERROR_TOO_MANY_LABOR = 9219;
	public const int ERROR_NOT_ENOUGH_LABOR = 9220;
	public const int ERROR_LABOR_CANT_WORK = 9221;
	public const int ERROR_WORKING_SAME_LABOR = 9222;
	/// <summary>
	/// 9250 to 9254 check interior (内装) changes: not found, not usable in this area, the same as
	/// the current one, locked, and already unlocked.
	/// </summary>
	public const int ERROR_TEMPLATE_NOT_FOUND = 9250;
	public const int ERROR_TEMPLATE_ILLEGAL_AREA = 9251;
	public const int ERROR_SAME_TEMPLATE = 9252;
	public const int ERROR_TEMPLATE_LOCKED = 9253;
	public const int ERROR_TEMPLATE_UNLOCKED = 9254;
	/// <summary>
	/// The 9300 block validates presents. It includes per-day limits (9308 to 9310) and a waiting
	/// period after two users become friends (9311).
	/// </summary>
	public const int ERROR_PRESENT_NOT_FOUND = 9300;
	public const int ERROR_TOO_MANY_MEMBERS = 9301;
	public const int ERROR_OWN_MUID = 9302;
	public const int ERROR_DUPE_PRESENT = 9303;
	public const int ERROR_ILLEGAL_PRESENT = 9304;
	public const int ERROR_PR_NOT_ENOUGH_LEVEL = 9305;
	public const int ERROR_CANT_PRESENT = 9306;
	public const int ERROR_NO_VALID_KEY = 9307;
	public const int ERROR_ALREADY_PRESENT = 9308;
	public const int ERROR_PRESENT_TIMES_IS_OVER = 9309;
	public const int ERROR_USER_PRESENT_TIMES_IS_OVER = 9310;
	public const int ERROR_PRESENT_TIME_LIMITATION = 9311;
	public const int ERROR_ALREADY_INVITE = 9350;
	/// <summary>
	/// 9400 to 9402 reject gacha requests that use an unknown gacha ID, a currency that gacha does
	/// not accept, or too low a user level.
	/// </summary>
	public const int ERROR_GACHA_NOT_FOUND = 9400;
	public const int ERROR_ILLEGAL_POINT_TYPE = 9401;
	public const int ERROR_NOT_ENOUGH_LEVEL = 9402;
	/// <summary>
	/// 9450 to 9453 cover battles: too few ramen, no opponent found, and a battle not found by
	/// battle key or by battle ID.
	/// </summary>
	public const int ERROR_NOT_ENOUGH_RAMEN = 9450;
	public const int ERROR_OPPONENT_NOT_FOUND = 9451;
	public const int ERROR_BATTLE_SESSION_NOT_FOUND = 9452;
	public const int ERROR_BATTLE_NOT_FOUND = 9453;
	/// <summary>
	/// 9500 and 9501 report a nonexistent item and an item count over the limit. 6505 and 6207 in
	/// the 6000 block are separate codes with similar texts, so a check for one does not catch the
	/// others.
	/// </summary>
	public const int ERROR_ITEM_NOT_FOUND = 9500;
	public const int ERROR_ITEM_FULL = 9501;
	/// <summary>
	/// The GVG-prefixed codes 9521 to 9536 belong to one event mode. They cover entry periods,
	/// matching, groups and teams, battle state, result periods, a fame-point exchange, a soul
	/// gauge and chat text.
	/// </summary>
	public const int ERROR_GVG_INS_NOT_FOUND = 9521;
	public const int ERROR_GVG_CANT_ENTRY = 9522;
	public const int ERROR_GVG_ALREADY_ENTRY = 9523;
	public const int ERROR_GVG_ENTRY_MAX = 9524;
	public const int ERROR_GVG_NOT_ENTRY = 9525;
	public const int ERROR_GVG_NOT_MATCHING = 9526;
	public const int ERROR_GVG_TARGET_NOT_ENTRY = 9527;
	public const int ERROR_GVG_GROUP_NOT_MATCH = 9528;
	public const int ERROR_GVG_SAME_TEAM = 9529;
	public const int ERROR_GVG_NOT_BATTLE = 9530;
	public const int ERROR_GVG_NO_RA_TAMA = 9531;
	public const int ERROR_GVG_NOT_RESULT = 9532;
	public const int ERROR_GVG_SHOP_ITEM_NOT_FOUND = 9533;
	public const int ERROR_GVG_SHOP_NON_PERIODIC_ITEM = 9534;
	public const int ERROR_GVG_NOT_ENOUGH_TAMASHII_PT = 9535;
	public const int ERROR_GVG_CHAT_TEXT_NG = 9536;
	/// <summary>
	/// 9600 to 9607 report friend-list conflicts. Full friend slots are split by side: 9606 for the
	/// caller and 9607 for the other user.
	/// </summary>
	public const int ERROR_ALREADY_FRIEND_UPGRADE = 9600;
	public const int ERROR_ALREADY_REQUESTED = 9601;
	public const int ERROR_ALREADY_FRIEND = 9602;
	public const int ERROR_ALREADY_CANCELED = 9603;
	public const int ERROR_NOT_FRIEND = 9604;
	public const int ERROR_NOT_REQUESTED = 9605;
	public const int ERROR_MAX_FRIENDS_OWN = 9606;
	public const int ERROR_MAX_FRIENDS = 9607;
	/// <summary>
	/// 9620 to 9625 check item synthesis; the 9625 text itself says it does not occur when the
	/// master settings are correct.
	/// </summary>
	public const int ERROR_SYNTH_NOT_FOUND = 9620;
	public const int ERROR_NOT_ENOUGH_SYNTH_GOLD = 9621;
	public const int ERROR_NOT_ENOUGH_MATERIALS = 9622;
	public const int ERROR_CANT_SYNTH_ITEM = 9623;
	public const int ERROR_TOO_MANY_MATERIALS = 9624;
	public const int ERROR_SYNTH_FAILURE = 9625;
	/// <summary>
	/// 9660's table text says the number of held part-time workers reached its upper limit.
	/// </summary>
	public const int ERROR_LABOR_COUNT_MAXIMUM = 9660;
	/// <summary>
	/// 9701 to 9708 cover the training and prefecture challenge feature. The header notes give 9704
	/// to 9708 only by name, so these constants are where their numbers are fixed.
	/// </summary>
	public const int ERROR_SEQ_NOT_FOUND = 9701;
	public const int ERROR_AREA_NOT_FOUND = 9702;
	public const int ERROR_PREF_NOT_FOUND = 9703;
	public const int ERROR_CHALLENGING = 9704;
	public const int ERROR_NOT_CHALLENGE = 9705;
	public const int ERROR_AREA_NOT_OPEN = 9706;
	public const int ERROR_AREA_OUT_OF_CAMPAIGN = 9707;
	public const int ERROR_CANT_CHALLENGE_TA = 9708;
	/// <summary>
	/// 9721 to 9725 cover presents sent to someone: no sends left, nothing delivered, no present
	/// with the given ID, an unopened present, and thanks already sent.
	/// </summary>
	public const int ERROR_NOT_ENOUGH_SEND_NUM = 9721;
	public const int ERROR_NO_BOTTLE = 9722;
	public const int ERROR_BOTTLE_NOT_FOUND = 9723;
	public const int ERROR_BOTTLE_NOT_OPEN = 9724;
	public const int ERROR_ALREADY_SEND_THANKS = 9725;
	/// <summary>
	/// 9751 to 9769 belong to the SP guest feature: stamina, garlic, gacha-point and ingredient
	/// shortages, attack rights, cooperation requests, the guest's state, and reward claims.
	/// </summary>
	public const int ERROR_BOSS_EVENT_NOT_FOUND = 9751;
	public const int ERROR_BOSS_INS_NOT_FOUND = 9752;
	public const int ERROR_STAMINA_MAX = 9753;
	public const int ERROR_NOT_ENOUGH_GARLIC = 9754;
	public const int ERROR_NOT_ENOUGH_GACHAP = 9755;
	public const int ERROR_NOT_ENOUGH_STAMINA = 9756;
	public const int ERROR_NOT_ENOUGH_ITEM = 9757;
	public const int ERROR_NOT_ATTACKER = 9758;
	public const int ERROR_BOSS_WAS_KILLED = 9759;
	public const int ERROR_ALREADY_COOP_REQ = 9760;
	public const int ERROR_BOSS_IS_NOT_KILLED = 9761;
	public const int ERROR_NOT_ENOUGH_DAMAGE = 9762;
	public const int ERROR_CANT_COOP_REQ = 9763;
	public const int ERROR_BOSS_ESCAPED = 9764;
	public const int ERROR_ATTACK_RAMEN_NUM_OVER = 9765;
	public const int ERROR_BOSS_FRIEND_NOT_FOUND = 9766;
	public const int ERROR_ALREADY_RECV_PRIZE = 9767;
	/// <summary>
	/// 9768 is raised when check_no_prize.api is called while a reward can in fact be received.
	/// 9769 is raised when the rb_id and rb_ins_id in the request do not match each other.
	/// </summary>
	public const int ERROR_NOT_NO_PRIZE = 9768;
	public const int ERROR_BOSS_ILLEGAL_RB_ID = 9769;
	/// <summary>
	/// 9900 to 9911 cover unregistered servers or server IDs, and HTTP response and I/O errors
	/// between the management tool and the game server.
	/// </summary>
	public const int ERROR_UNREGISTERED_SERVER = 9900;
	public const int ERROR_UNREGISTERED_SERVER_ID = 9901;
	public const int ERROR_MGRIF_HTTP_RESPONSE = 9910;
	public const int ERROR_MGRIF_HTTP_IO = 9911;
	/// <summary>
	/// 9999 is a real entry with its own generic text. It is not the same as the "ERROR_UNKNOWN"
	/// string that GetError builds for codes absent from the table.
	/// </summary>
	public const int ERROR_OTHER = 9999;
	/// <summary>
	/// The 6100 block is declared after 9999 and out of numeric order: 6128 sits between 6102 and
	/// 6103, and no 6105 is defined. Only the values matter, since lookup is by key.
	/// </summary>
	public const int ERROR_NOT_MONEY = 6100;
	public const int ERROR_NOT_USERITEM = 6101;
	public const int ERROR_NOT_PRODUCT = 6102;
	public const int ERROR_NOT_SHOP_SLOT_INFO = 6128;
	public const int ERROR_MAX_ITEM_OVER = 6103;
	public const int ERROR_USED_SLOT = 6104;
	public const int ERROR_NOT_SLOT = 6106;
	public const int ERROR_NOT_SHOP_INFO = 6107;
	public const int ERROR_NOT_SLOT_NUM_LEVEL = 6108;
	public const int ERROR_NOT_USER_STATUS = 6109;
	public const int ERROR_NOT_USER_ITEM = 6110;
	public const int ERROR_MINUS_USER_ITEM = 6111;
	public const int ERROR_NOT_BUY = 6112;
	public const int ERROR_ALREADY_HAVE = 6113;
	public const int ERROR_NOT_INFORMATION = 6114;
	public const int ERROR_NOT_EVENT_LOG = 6115;
	public const int ERROR_NOT_CLEAR_PROVISION = 6116;
	public const int ERROR_OVER_CATEGORY_ID = 6117;
	public const int ERROR_ALREADY_CLEAR = 6118;
	public const int ERROR_NOT_USER_SLOT_INFO = 6119;
	public const int ERROR_NOT_USER_SHOP_INFO = 6120;
	public const int ERROR_NOT_SHOP_TEMPLATE = 6121;
	public const int ERROR_NOT_SET_LABOR = 6122;
	public const int ERROR_NOT_DISPLAY_ITEM = 6123;
	public const int ERROR_NOT_MISSION_COUNTER = 6124;
	public const int ERROR_NOT_MAX_LABOR_NUM = 6125;
	public const int ERROR_OVER_MAX_STRING_NUM = 6126;
	public const int ERROR_NOT_MISSION_ITEM = 6127;
	/// <summary>
	/// 6200 to 6209 report missing game objects. The 6200 text says toppings are short rather than
	/// absent, and the 6209 text says zero workers are hired.
	/// </summary>
	public const int ERROR_NOT_TOPPING = 6200;
	public const int ERROR_NOT_RAMEN = 6201;
	public const int ERROR_NOT_AVATAR = 6202;
	public const int ERROR_NOT_SOUPRECIPE = 6203;
	public const int ERROR_NOT_MISSION = 6204;
	public const int ERROR_NOT_NOODLE = 6205;
	public const int ERROR_NOT_SOUP = 6206;
	public const int ERROR_NOT_ITEM = 6207;
	public const int ERROR_NOT_DELETE_ITEM = 6208;
	public const int ERROR_NOT_LABOR = 6209;
	/// <summary>
	/// 6303 to 6312 are failures to fetch the user's item, worker, noodle, soup, recipe and topping
	/// lists, or to unlock an item or add ramen.
	/// </summary>
	public const int ERROR_NOT_ITEM_LIST = 6303;
	public const int ERROR_NOT_LABOR_LIST = 6304;
	public const int ERROR_NOT_NOODLES_LIST = 6305;
	public const int ERROR_NOT_SOUP_LIST = 6306;
	public const int ERROR_NOT_COOKING_SOUP = 6307;
	public const int ERROR_NOT_SOUPRECIPE_LIST = 6308;
	public const int ERROR_NOT_TOPPING_LIST = 6309;
	public const int ERROR_NOT_SOUP_COMP_LIST = 6310;
	public const int ERROR_NOT_UNLOCK = 6311;
	public const int ERROR_NOT_RAMEN_ADD = 6312;
	/// <summary>
	/// 6400 to 6403 are edit and creation failures for the user's avatar, worker state, NPC data
	/// and soup.
	/// </summary>
	public const int ERROR_EDIT_AVATAR = 6400;
	public const int ERROR_EDIT_LABOR = 6401;
	public const int ERROR_NOT_NPC = 6402;
	public const int ERROR_SOUP_COOKING = 6403;
	/// <summary>
	/// 6501 to 6508 reject references to objects that do not exist, with one code per kind: recipe,
	/// noodles, soup, topping, item, worker, avatar and ramen.
	/// </summary>
	public const int ERROR_NONEXISTENT_SOUPRECIPE = 6501;
	public const int ERROR_NONEXISTENT_NOODLES = 6502;
	public const int ERROR_NONEXISTENT_SOUP = 6503;
	public const int ERROR_NONEXISTENT_TOPPING = 6504;
	public const int ERROR_NONEXISTENT_ITEM = 6505;
	public const int ERROR_NONEXISTENT_LABOR = 6506;
	public const int ERROR_NONEXISTENT_AVATAR = 6507;
	public const int ERROR_NONEXISTENT_RAMEN = 6508;
	/// <summary>
	/// 5005 and 6601 both report an already finished soup, worded differently. They are separate
	/// codes, so a caller that wants to treat them alike has to check both.
	/// </summary>
	public const int ERROR_ALREADY_COMPLETION_SOUP = 5005;
	public const int ERROR_NO_COMPLETION_SOUP = 6601;
	/// <summary>
	/// 9631 is declared without a table entry, so GetError returns the unknown-code text for it.
	/// </summary>
	public const int ERROR_DELIVERY_TASK_NOTFOUND = 9631;
	/// <summary>
	/// 6913 and 5026 are declared after all the others; both are in the table, added next to each
	/// other right after 9311.
	/// </summary>
	public const int ERROR_TOWER_ALREADY_SOLD_OUT = 6913;
	public const int ERROR_TOWER_NOT_ENOUGH_COIN = 5026;
	/// <summary>
	/// The constructor is private, so this getter is the only way to obtain an instance, and every
	/// caller reads the same table.
	/// </summary>
	public static ServerError Instance {
		get {
			// The instance is built on first access rather than when the type loads, so the whole
			// table is constructed the first time any caller asks for it.
			if (ServerError.instance_ == null)
				ServerError.instance_ = new ServerError ();
			return ServerError.instance_;
		}
	}

	/// <summary>
	/// Fills the table with one Add call per code. Dictionary.Add throws ArgumentException for a
	/// key that is already present, so a repeated code would make the first Instance access throw.
	/// Keep each code on exactly one Add line.
	/// </summary>
	private ServerError ()
	{
		// The dictionary is created empty here and filled by the Add calls below. Since only
		// Instance calls this constructor, that happens once, at the first access.
		this.dictionary_ = new Dictionary<int, string> ();
		this.dictionary_.Add (0, "正常");
		this.dictionary_.Add (900, "食べようとしたラーメンは既に作り直されました");
		// 910's text describes the triggering condition, an NG-word check hit, rather than
		// speaking to the player as most other texts do.
		this.dictionary_.Add (910, "NGワードチェックに引っかかった場合");
		this.dictionary_.Add (920, "DeNAのAPIがタイムアウトしました");
		this.dictionary_.Add (931, "ログイントークンの再生成に失敗しました");
		this.dictionary_.Add (940, "ラーともが存在しません");
		this.dictionary_.Add (941, "招待は１度しかできません");
		this.dictionary_.Add (942, "既に入力済のキャンペーンコードです");
		this.dictionary_.Add (943, "無効なキャンペーンコードです");
		// Texts may contain \n line breaks, including blank lines made by \n\n; 3000 and 3001 use
		// the identical string.
		this.dictionary_.Add (3000, "現在サーバのメンテナンス中です。\n\nご不便をお掛けいたしますが\nメンテナンス完了まで少々お待ち下さい");
		this.dictionary_.Add (3001, "現在サーバのメンテナンス中です。\n\nご不便をお掛けいたしますが\nメンテナンス完了まで少々お待ち下さい");
		this.dictionary_.Add (3002, "サーバ混雑のためログインできません");
		this.dictionary_.Add (3003, "サーバ混雑のためログイン制限されています");
		this.dictionary_.Add (4000, "まだ利用できないサービスです");
		this.dictionary_.Add (4001, "別の端末にユーザデータを移行したためプレイできません");
		this.dictionary_.Add (4100, "現在のユーザと同じユーザは引き継ぎできません");
		this.dictionary_.Add (4101, "引き継ぎ ID かパスワードが間違っています");
		this.dictionary_.Add (4102, "入力されたパスワードと確認パスワードが一致していません");
		this.dictionary_.Add (4103, "引き継ぎパスワードの期限が切れています");
		this.dictionary_.Add (4104, "使用できない文字が使用されています");
		this.dictionary_.Add (4105, "パスワードが短すぎます");
		this.dictionary_.Add (4106, "パスワードが長すぎます");
		this.dictionary_.Add (4107, "引き継ぎパスワードが登録されていません");
		this.dictionary_.Add (5025, "ユーザーＩＤが違うためラーコインを購入できません");
		this.dictionary_.Add (5027, "プロダクト名がわかりません");
		this.dictionary_.Add (5028, "これ以上ラーコインを購入できません");
		this.dictionary_.Add (5030, "不正なレシートです");
		this.dictionary_.Add (5031, "課金サーバから応答がありません\n一度アプリを終了して、再起動して下さい");
		this.dictionary_.Add (5032, "アイテム・ラーコインは購入に成功していました\n購入したアイテム・ラーコインを確認してください");
		this.dictionary_.Add (5033, "不正なレシートです");
		this.dictionary_.Add (5034, "アイテム・ラーコインは購入に成功していました\n購入したアイテム・ラーコインを確認してください");
		this.dictionary_.Add (5035, "サーバ内部のエラーです\n一度アプリを終了して、再起動して下さい");
		this.dictionary_.Add (5036, "レベル範囲外のためラーコインを購入できません");
		this.dictionary_.Add (5037, "ラーコインの購入に失敗しました。\n閉じるボタンをタップして、最新の情報を取得してください");
		// 5039 is added before 5038. Insertion order has no effect on lookup by key.
		this.dictionary_.Add (5039, "ラーコインの購入に失敗しました。\n閉じるボタンをタップして、最新の情報を取得してください");
		this.dictionary_.Add (5038, "購入回数制限に達しているためラーコインを購入できません");
		this.dictionary_.Add (6900, "ラーメンタワーのイベントは終了しました。");
		// 6910 tells the player that a claimer has appeared, so the staff cannot make ramen, and
		// asks them to return to the shop top screen and serve the claimer. 6911 and 6912 both say
		// the claimer has already left.
		this.dictionary_.Add (6910, "クレーマーが現れて従業員にラーメンを作れません！\n\n一度店舗TOP画面へ戻り、クレーマーをもてなしてください。");
		this.dictionary_.Add (6911, "クレーマーは既に立ち去った。");
		this.dictionary_.Add (6912, "クレーマーは既に立ち去った。");
		this.dictionary_.Add (9000, "DB系のエラー");
		this.dictionary_.Add (9001, "DeNAのAPIアクセス時のエラー");
		this.dictionary_.Add (9012, "バージョンが違うため、起動できません");
		// 9010 is added after 9012; its text asks the player to update the app from the store
		// page.
		this.dictionary_.Add (9010, "新しいバージョンがあります\n\nお手数をお掛けいたしますが\nストアページより\nアプリのアップデートをお願い致します");
		this.dictionary_.Add (9011, "G3Codecの復号化失敗");
		this.dictionary_.Add (9020, "パラメータが不正です");
		this.dictionary_.Add (9021, "時間が不正です");
		this.dictionary_.Add (9050, "キンカが足りません");
		this.dictionary_.Add (9051, "名声ptが足りません");
		this.dictionary_.Add (9100, "アクティブなゲームサーバが見つかりません（ダウンしている）");
		this.dictionary_.Add (9101, "認証キーのエンコードに失敗しました");
		this.dictionary_.Add (9102, "認証キーのデコードに失敗しました");
		this.dictionary_.Add (9103, "認証キーがタイムアウトしました");
		this.dictionary_.Add (9104, "拒否ユーザです");
		this.dictionary_.Add (9105, "ユーザが見つかりません");
		this.dictionary_.Add (9106, "ログインしてから時間が経過したのでログインし直して下さい\n\n(セッションがタイムアウトしました)");
		this.dictionary_.Add (9107, "ゲームサーバは初期化中です");
		this.dictionary_.Add (9108, "エントリサーバとのリンクが切断されました");
		this.dictionary_.Add (9109, "ラーともは店舗準備中です");
		this.dictionary_.Add (9110, "今のログイン状態では呼びだせないAPIです");
		this.dictionary_.Add (9111, "別のクライアントでログインされました");
		this.dictionary_.Add (9112, "ソーシャル側のユーザIDが空で送られてきました");
		this.dictionary_.Add (9113, "ラーともが見つかりません(ラーともの店舗に移動しようとしたとき)");
		this.dictionary_.Add (9200, "店舗が見つかりません");
		this.dictionary_.Add (9201, "ガッツが足りません");
		this.dictionary_.Add (9202, "ラーメンが売り切れです");
		this.dictionary_.Add (9203, "ラーメンが見つかりません");
		this.dictionary_.Add (9210, "前の行動が終わっていないため新しい行動が開始できません");
		this.dictionary_.Add (9211, "和解ポイントが足りません");
		this.dictionary_.Add (9212, "行動タイプが不正です");
		this.dictionary_.Add (9213, "不正な行動です（2回同じ認証キーで行動しようとした）");
		this.dictionary_.Add (9214, "行動シーケンスがタイムアウトしました");
		this.dictionary_.Add (9215, "行動シーケンスが不正です");
		this.dictionary_.Add (9216, "ガッツ鍵が不正です");
		this.dictionary_.Add (9217, "行動鍵ユーザと実際のユーザが一致しません");
		this.dictionary_.Add (9218, "店舗名が長すぎです");
		this.dictionary_.Add (9219, "バイトが多すぎです（バイト設定時）");
		this.dictionary_.Add (9220, "バイトが足りません");
		this.dictionary_.Add (9221, "出勤できないバイトを設定しようとしました");
		this.dictionary_.Add (9222, "同時に出勤できないバイトが含まれています");
		this.dictionary_.Add (9250, "内装が見つかりません");
		this.dictionary_.Add (9251, "このエリアで使用できない内装です");
		this.dictionary_.Add (9252, "変えようとした内装は今使っている内装と同じです");
		this.dictionary_.Add (9253, "内装がロックされていて使用できません");
		this.dictionary_.Add (9254, "すでにロック解除されている内装をロック解除しようとしました");
		this.dictionary_.Add (9300, "プレゼントが見つかりません");
		this.dictionary_.Add (9301, "フリープレゼントできる最大人数を超えています");
		this.dictionary_.Add (9302, "自分にプレゼントしようとしています");
		this.dictionary_.Add (9303, "同じキーでプレゼントを登録しようとしています");
		this.dictionary_.Add (9304, "自分宛のプレゼントではありません");
		this.dictionary_.Add (9305, "プレゼント可能レベルに達していません");
		this.dictionary_.Add (9306, "プレゼント不可能なアイテムです");
		this.dictionary_.Add (9307, "正しいプレゼント鍵が一つもありません");
		this.dictionary_.Add (9308, "本日すでにプレゼント済みのユーザがいます");
		this.dictionary_.Add (9309, "今日はもうプレゼントを贈れません");
		this.dictionary_.Add (9310, "今日はもうその人には贈れません");
		this.dictionary_.Add (9311, "ラーともになってからしばらくはプレゼントを送ることが出来ません");
		// These two entries sit between 9311 and 9660 in the table; their position has no effect
		// on lookup.
		this.dictionary_.Add (6913, "すでに売り切れているよ！");
		this.dictionary_.Add (5026, "ラーコインが足りないよ！");
		this.dictionary_.Add (9660, "バイトの所持数が上限に達しました");
		this.dictionary_.Add (9350, "既に招待したユーザです");
		this.dictionary_.Add (9400, "指定されたガチャIDがガチャマスタにありません");
		this.dictionary_.Add (9401, "指定されたガチャはその通貨では購入できません");
		this.dictionary_.Add (9402, "ユーザのレベルが足りません");
		this.dictionary_.Add (9450, "ラーメンの杯数が足りません");
		this.dictionary_.Add (9451, "対戦相手が見つかりません");
		this.dictionary_.Add (9452, "対戦キーで指定した対戦が見つかりません");
		this.dictionary_.Add (9453, "対戦IDで指定した対戦が見つかりません");
		this.dictionary_.Add (9500, "存在しないアイテムです");
		this.dictionary_.Add (9501, "アイテムの所持数がオーバーしました");
		this.dictionary_.Add (9521, "ラーコロのインスタンスが見つからない");
		this.dictionary_.Add (9522, "ラーコロがエントリ期間ではありません");
		this.dictionary_.Add (9523, "ラーコロにエントリ済みです");
		this.dictionary_.Add (9524, "エントリ人数が最大値に達しました");
		this.dictionary_.Add (9525, "エントリしていません");
		this.dictionary_.Add (9526, "まだマッチング前（もしくは終了した開催）");
		this.dictionary_.Add (9527, "指定ユーザがエントリしていません");
		this.dictionary_.Add (9528, "グループが一致しません");
		this.dictionary_.Add (9529, "同一チームのユーザに攻撃しようとしました");
		this.dictionary_.Add (9530, "状態がバトル中ではありません");
		this.dictionary_.Add (9531, "相手のラー玉がありません");
		this.dictionary_.Add (9532, "結果発表期間ではありません");
		this.dictionary_.Add (9533, "名声pt交換所で売ってない商品を購入しようとしました");
		this.dictionary_.Add (9534, "名声pt交換所で売っている商品ですが期間外です");
		this.dictionary_.Add (9535, "魂ゲージが足りません");
		this.dictionary_.Add (9536, "チャットの発言が不適切です");
		this.dictionary_.Add (9600, "既に新ラーともに引き継ぎ済みです");
		this.dictionary_.Add (9601, "ラーともリクエスト送信済みです（受信済み）");
		this.dictionary_.Add (9602, "既にラーともです");
		this.dictionary_.Add (9603, "ラーとも抹消済みです");
		this.dictionary_.Add (9604, "ラーともではありません");
		this.dictionary_.Add (9605, "リクエストを受けていません");
		this.dictionary_.Add (9606, "自分のラーとも枠がいっぱいです");
		this.dictionary_.Add (9607, "相手のラーとも枠がいっぱいです");
		this.dictionary_.Add (9620, "合成鍋が見つかりません");
		this.dictionary_.Add (9621, "鍋用肉塊が足りません");
		this.dictionary_.Add (9622, "投入アイテムの個数が足りません");
		this.dictionary_.Add (9623, "合成できないアイテムです");
		this.dictionary_.Add (9624, "投入アイテムの個数が多すぎます");
		this.dictionary_.Add (9625, "合成に失敗しました（マスタの設定が正しければ発生しない）");
		this.dictionary_.Add (9701, "修行の開催が見つかりません");
		this.dictionary_.Add (9702, "エリアが見つかりません");
		this.dictionary_.Add (9703, "都道府県が見つかりません");
		this.dictionary_.Add (9704, "挑戦中に他の都道府県に挑戦しようとしました");
		this.dictionary_.Add (9705, "挑戦していません");
		this.dictionary_.Add (9706, "オープンしていないエリアの都道府県に挑戦しようとしました");
		this.dictionary_.Add (9707, "キャンペーン中でないエリアの都道府県タイムアタックに挑戦しようとしました");
		this.dictionary_.Add (9708, "タイムアタックの条件を満たしていません");
		this.dictionary_.Add (9721, "送信回数が残っていません");
		this.dictionary_.Add (9722, "誰かにプレゼントが届いていません");
		this.dictionary_.Add (9723, "指定されたIDの誰かにプレゼントが存在しません");
		this.dictionary_.Add (9724, "開封していないプレゼントです");
		this.dictionary_.Add (9725, "既にお礼済みです");
		this.dictionary_.Add (9751, "SPゲストのイベントが見つかりません");
		this.dictionary_.Add (9752, "SPゲストのインスタンスが見つからない");
		this.dictionary_.Add (9753, "スタミナは最大です");
		this.dictionary_.Add (9754, "金のにんにくが足りません");
		this.dictionary_.Add (9755, "ガチャポイントが足りません");
		this.dictionary_.Add (9756, "スタミナが足りません");
		this.dictionary_.Add (9757, "スープ、麺、具材が足りません");
		this.dictionary_.Add (9758, "攻撃する権利がありません");
		this.dictionary_.Add (9759, "SPゲストは既に満足してお帰りです");
		this.dictionary_.Add (9760, "応援要請済みです");
		this.dictionary_.Add (9761, "SPゲストはまだ満足していません");
		this.dictionary_.Add (9762, "総満足が報酬がもらえる値に達していません");
		this.dictionary_.Add (9763, "応援要請ができません（まだSPゲストを1度ももてなしてない）");
		this.dictionary_.Add (9764, "SPゲストは既にお帰りです");
		this.dictionary_.Add (9765, "攻撃するラーメンの杯数が多すぎます");
		this.dictionary_.Add (9766, "応援要請しようとしたがラーともが誰もいませんでした");
		this.dictionary_.Add (9767, "既に報酬を受け取っています");
		this.dictionary_.Add (9768, "報酬を受け取れるのにcheck_no_prize.apiが呼ばれました");
		this.dictionary_.Add (9769, "渡されたrb_idとrb_ins_idに不整合がありました");
		this.dictionary_.Add (9900, "登録されていないサーバです");
		this.dictionary_.Add (9901, "登録されていないサーバIDです");
		this.dictionary_.Add (9910, "管理ツール⇔ゲームサーバ間でHTTPレスポンスエラーが発生しました");
		this.dictionary_.Add (9911, "管理ツール⇔ゲームサーバ間でHTTPI/Oエラーが発生しました");
		this.dictionary_.Add (9999, "その他のエラーです");
		this.dictionary_.Add (6100, "お金が足りません");
		this.dictionary_.Add (6101, "アイテムを持っていません");
		this.dictionary_.Add (6102, "店頭に商品がありません");
		this.dictionary_.Add (6128, "店舗スロット情報がありません");
		this.dictionary_.Add (6103, "アイテム所持数が最大値を超えています");
		this.dictionary_.Add (6104, "スロットを使用中です");
		this.dictionary_.Add (6106, "スロットがありません");
		this.dictionary_.Add (6107, "店舗情報がありません");
		this.dictionary_.Add (6108, "レベル別最大スロット数情報がありません");
		this.dictionary_.Add (6109, "ユーザーステータスがありません");
		this.dictionary_.Add (6110, "所有していないアイテムです");
		this.dictionary_.Add (6111, "アイテムが足りません");
		this.dictionary_.Add (6112, "購入できません");
		this.dictionary_.Add (6113, "既に持っています");
		this.dictionary_.Add (6114, "お知らせがありません");
		this.dictionary_.Add (6115, "イベントログがありません");
		this.dictionary_.Add (6116, "ミッションクリア条件がありません");
		this.dictionary_.Add (6117, "カテゴリーIDの範囲外です");
		this.dictionary_.Add (6118, "既にクリア済みのミッションです");
		this.dictionary_.Add (6119, "ユーザースロット情報がありません");
		this.dictionary_.Add (6120, "ユーザーショップ情報がありません");
		this.dictionary_.Add (6121, "店舗テンプレートがありません");
		this.dictionary_.Add (6122, "アルバイトが設定されていません");
		this.dictionary_.Add (6123, "陳列する商品がありません");
		this.dictionary_.Add (6124, "ミッションカウンタ情報がありません");
		this.dictionary_.Add (6125, "最大雇用人数を越えています");
		this.dictionary_.Add (6126, "文字数オーバーです");
		this.dictionary_.Add (6127, "ミッションアイテムがありません");
		this.dictionary_.Add (6200, "具材が足りません");
		this.dictionary_.Add (6201, "ラーメンがありません");
		this.dictionary_.Add (6202, "アバターがありません");
		this.dictionary_.Add (6203, "スープレシピがありません");
		this.dictionary_.Add (6204, "ミッションがありません");
		this.dictionary_.Add (6205, "麺がありません");
		this.dictionary_.Add (6206, "スープがありません");
		this.dictionary_.Add (6207, "消費アイテムがありません");
		this.dictionary_.Add (6208, "削除対象アイテムがありません");
		this.dictionary_.Add (6209, "雇っているアルバイトが0人です");
		this.dictionary_.Add (6303, "ユーザーアイテム一覧取得に失敗しました");
		this.dictionary_.Add (6304, "ユーザーアルバイト一覧取得に失敗しました");
		this.dictionary_.Add (6305, "ユーザー麺一覧取得に失敗しました");
		this.dictionary_.Add (6306, "ユーザースープ一覧取得に失敗しました");
		this.dictionary_.Add (6307, "ユーザー作成中スープ一覧取得に失敗しました");
		this.dictionary_.Add (6308, "ユーザースープレシピ一覧取得に失敗しました");
		this.dictionary_.Add (6309, "ユーザー具材一覧取得に失敗しました");
		this.dictionary_.Add (6310, "ユーザー完成スープ一覧取得に失敗しました");
		this.dictionary_.Add (6311, "アイテムのアンロックに失敗しました");
		this.dictionary_.Add (6312, "ラーメン数の追加に失敗しました");
		this.dictionary_.Add (6400, "ユーザーアバターの編集に失敗しました");
		this.dictionary_.Add (6401, "ユーザーアルバイトの状態変更に失敗しました");
		this.dictionary_.Add (6402, "NPCデータの取得に失敗しました");
		this.dictionary_.Add (6403, "スープ作成に失敗しました");
		this.dictionary_.Add (6501, "存在しないスープレシピです");
		this.dictionary_.Add (6502, "存在しない麺です");
		this.dictionary_.Add (6503, "存在しないスープです");
		this.dictionary_.Add (6504, "存在しない具材です");
		this.dictionary_.Add (6505, "存在しないアイテムです");
		this.dictionary_.Add (6506, "存在しないアルバイトです");
		this.dictionary_.Add (6507, "存在しないアバターです");
		this.dictionary_.Add (6508, "存在しないラーメンです");
		this.dictionary_.Add (5005, "既にスープは完成しています");
		this.dictionary_.Add (6601, "すでに完成しているよ！");
	}

	/// <summary>
	/// Returns the table text for err, or "ERROR_UNKNOWN: code = " followed by the number when err
	/// has no entry, so an unknown code yields a string, never null or an exception. For example,
	/// GetError(9202) gives the sold-out text, GetError(912) gives "ERROR_UNKNOWN: code = 912", and
	/// GetError(-1) gives "ERROR_UNKNOWN: code = -1".
	/// </summary>
	public string GetError (int err)
	{
		// ContainsKey guards the indexer, which would throw KeyNotFoundException for a missing
		// key. In the fallback branch, string concatenation turns the int into its decimal text.
		if (this.dictionary_.ContainsKey (err))
			return this.dictionary_ [err];
		else
			return "ERROR_UNKNOWN: code = " + err;
	}
}
