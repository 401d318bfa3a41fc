/*
 * Keeps the game's fixed text in public static string arrays: member names, reward labels,
 * end-of-play lines, handshake dialogue, reactions to wrong flicks and a tutorial script. The code
 * never changes the arrays, and callers reach them through the class name, so no instance or scene
 * object is needed. The three dialogue tables store records of three strings in a row and end with
 * a lone "E" entry. The tutorial mixes "WA:" and "EV:" control entries with lines of on-screen
 * text.
 */
using UnityEngine;

[System.Serializable]
public class DialogueData : MonoBehaviour
{
	/// <summary>
	/// Five display names. The flick-miss and shake tables also have five entries each, and the
	/// result table has three lines for each name.
	/// </summary>
	[System.NonSerialized]
	public static string[] MemberStr_name = {"おおじま", "りのの", "みーたん", "あちゃーん", "ぱぱる"};

	/// <summary>
	/// Three reward labels, for normal mode, the 20-second time attack and the 60-second time
	/// attack. The bracketed "[FF8000]" prefix is stored inside each string, so it stays with the
	/// text wherever the label is used.
	/// </summary>
	[System.NonSerialized]
	public static string[] PhotoLabelStr = {"[FF8000]ノーマルモード 達成報酬", "[FF8000]20秒タイムアタック 達成報酬", "[FF8000]60秒タイムアタック 達成報酬"};

	/// <summary>
	/// Fifteen lines in five runs of three. Each run goes from an angry or let-down line to a
	/// thankful or pleased one. The "\n" breaks are stored in the text, so the line layout is set
	/// here.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_result = {"てめー！\nふざけんじゃねーぞ！\nこの下手くそ！！", "私はもっと上の景色が\n見たい・・・", "ありがとう！\nおかげさまで、\nいい握手会になったよ！", "あなたみたいな\n無能なスタッフは、\n地方に左遷されればいい。", "私の下克上は、\nまだ終わらせない！", "ありがとう！\nおかげでたくさん釣れ・・・\nいい握手会になりました！", "お前・・・\n坊主にしろ・・・", "こんなレベルじゃ・・・\n正規メンバーには戻れない！", "ありがとうございました！\n楽しかった！\nいい握手会だったよ！", "私の事は嫌いになっても、\n握手会のことは嫌いになら\nないでください！", "う～ん・・・\nもうちょっと頑張りたいな。", "ありがとうございました！", "疲れたんで\n帰っていいですか？", "まぁ・・・\nこれくらいでいいです・・・", "ちょっと・・・\n楽しかったかも・・・"};

	/// <summary>
	/// Records are member tag, customer tag, then the member's line, in that order. For example,
	/// the first record is "GOD3", "ALL", "ありがとうございます。". The final "E" stands alone, so the array
	/// length is a multiple of three plus one.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_member = {"GOD3", "ALL", "ありがとうございます。", "GOD3", "ALL", "いつも\nありがとう♪", "GOD3", "ALL", "会えて嬉しいな。", "GOD3", "ALL", "久し振り～♪", "GOD3", "ALL", "また来てよね。", "GOD3", "ALL", "推し変しちゃ駄目\nだぞ！", "OSHIMA", "ALL", "ブログ読んでね。", "OSHIMA", "ALL", "ライブで待ってるよ～！", "OSHIMA", "ALL", "劇場で待ってる\nからね！", "OSHIMA", "ALL", "ドラマも見てね！", "OSHIMA", "ALL", "ねぇ、\nループしちゃう？", "OSHIMA", "ALL", "来るの遅いよ！", "OSHIMA", "ALL", "待ってたYO！", "OSHIMA", "ALL", "私の背中を押して下さい。", "OSHIMA", "ALL", "これからも応援\nよろしくっ！", "OSHIMA", "BANDANA", "ナイスバンダナ！", "OSHIMA", "MEGANE", "ナイスめがね！", "GOD3", "BROTHER", "Hey!\nBrother!!", "GOD3", "BROTHER", "Thank you!!", "GOD3", "BROTHER", "Hello !!", "SASHI", "F", "キャー！\n待ってたよ！！", "SASHI", "F", "本当に可愛いっ！", "SASHI", "F", "アイドルになんなよっ！", "SASHI", "F", "大好きっ！！", "SASHI", "ALL", "九州で待ってるよ～！", "SASHI", "ALL", "コメント待ってるからね！", "SASHI", "ALL", "トンコツ大好き！", "SASHI", "ALL", "本当に私なんかでいいの？", "SASHI", "ALL", "センターは私に\n任せて！", "SASHI", "ALL", "もっと可愛くなりたいな。", "SASHI", "BANDANA", "素敵なバンダナ\nだね！", "SASHI", "MEGANE", "いい眼鏡してる！", "MINE", "F", "そんなに見たら、\n恥ずかしいよ・・", "MINE", "F", "格好いいかも・・", "MINE", "F", "・・・大好き！", "MINE", "ALL", "私、這い上がる\nからね！", "MINE", "ALL", "応援し続けてくれてありがとう。", "MINE", "ALL", "髪の毛、伸びてきたよ。", "MINE", "ALL", "見守っててね。", "MINE", "ALL", "もう、トラブルは起さないから！", "MINE", "ALL", "来てくれて、嬉しいな。", "MINE", "BANDANA", "そのバンダナ好き！", "MINE", "MEGANE", "その眼鏡好き！", "MAEDA", "F", "来てくれて嬉しいな・・・", "MAEDA", "F", "私の事好き？", "MAEDA", "F", "格好いいね・・・", "MAEDA", "ALL", "ありがとうございます。", "MAEDA", "ALL", "ありがとうございます。", "MAEDA", "ALL", "ありがとうございます。", "MAEDA", "ALL", "本当ですか？", "MAEDA", "ALL", "本当ですか？", "MAEDA", "ALL", "本当ですか？", "MAEDA", "ALL", "ドラマ見てくださいね。", "MAEDA", "ALL", "映画見てくださいね。", "MAEDA", "BROTHER", "Hello !!", "SHIMA", "F", "来てくれて\nすごく嬉しい♪", "SHIMA", "F", "大好き！！", "SHIMA", "F", "I Love You !!", "SHIMA", "ALL", "ありがとうございます。", "E"};

	/// <summary>
	/// Same three-field layout as the member table, but the third field is the customer's line.
	/// Here the first field can also be "ALL" instead of a single member tag.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_normal = {"ALL", "MW", "頑張ってください。", "ALL", "MW", "応援してます。", "ALL", "MW", "会えて嬉しいです。", "ALL", "MW", "本物はテレビより\n可愛いなぁ。", "ALL", "MW", "はじめまして。", "ALL", "MW", "いつもブログ読んでます。", "ALL", "MW", "もっと話したいな！", "ALL", "MW", "お久し振りです。", "ALL", "MW", "ずっとずっと\n応援してます。", "ALL", "MW", "スタイルいいなぁ。", "ALL", "MW", "笑顔が素敵です。", "ALL", "BANDANA", "ボクのバンダナどうかな？", "ALL", "MEGANE", "ボクの眼鏡どう？", "OSHIMA", "M", "握手会キタYO！", "OSHIMA", "MW", "えくぼが可愛いよ。", "OSHIMA", "M", "いつも面白いよね。", "SASHI", "M", "MC面白いよ。", "SASHI", "MW", "ファン投票１位\nおめでとう！", "SASHI", "MW", "それでも好きだよ。", "SASHI", "MW", "脚はきれいだよね。", "MINE", "M", "MC上手だね。", "MINE", "M", "髪伸びた？", "MINE", "M", "今日もガチャピン\nだね。", "MAEDA", "MW", "映画良かったです。", "MAEDA", "MW", "ドラマ良かったよ。", "MAEDA", "MW", "これからもマイペースに頑張って。", "SHIMA", "MW", "今日もぽんこつ？", "SHIMA", "MW", "体調悪いの？", "SHIMA", "M", "俺にも塩対応とか\nないよね？", "SHIMA", "W", "私にも塩対応とか\nないよね？", "SHIMA", "M", "トカゲみたいな目\nしてるね。", "ALL", "A", "ガンバッテ", "ALL", "A", "オウエンシテル", "ALL", "A", "ウツクシイ", "ALL", "A", "ゼヒ、ヨメニ", "ALL", "A", "アイドル、サイコウ", "ALL", "BROTHER", "Oh!\nHow beautiful!", "ALL", "BROTHER", "I Love You !!!", "ALL", "BROTHER", "Japan is cool !!!", "ALL", "BROTHER", "You are Venus !!", "E"};

	/// <summary>
	/// This table has no member field. Each record is a customer tag, the customer's line and the
	/// member's reply, so the reply is tied to its line by position.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_persistent = {"M", "僕の名前覚えてる？", "え・・・\nえっと・・・", "W", "私の名前覚えてる？", "え・・・\nえっと・・・", "MW", "前回話した内容覚えてるよね？", "え・・・\nえっと・・・", "M", "僕って格好いいで\nしょ？", "そ・・・\nそうね・・・", "W", "私、可愛いでしょ？", "そ・・・\nそうね・・・", "MW", "連絡先教えてよ。\nねぇねぇ。", "それは出来ないんで・・・", "MW", "彼氏いるの？いるんでしょ？", "恋愛禁止なんで・・・", "M", "僕のことどう思う？", "え・・・\nえっと・・・", "W", "私のことどう思う？", "え・・・\nえっと・・・", "M", "何か僕に質問はあるかな？", "え・・・\nえっと・・・", "W", "何か私に質問はあるかしら？", "え・・・\nえっと・・・", "A", "ワタシノ、ナマエハ？", "え・・・\nえっと・・・", "A", "ワタシノ、シュッシンハ？", "え・・・\nえっと・・・", "A", "ワタシノ、インショウハ？", "え・・・\nえっと・・・", "BROTHER", "You are my sweet angel!", "ど・・・\nどうも・・・・", "BROTHER", "You are my dreamboat!", "（何言ってるのか分からない・・）", "E"};

	/// <summary>
	/// Uses the member, customer and line layout of the normal table. Its last record has "E-SASHI"
	/// as the member field. That is the only member field in any table that starts with the same
	/// letter as the "E" terminator.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_bad = {"ALL", "M", "おっぱい触らせて！", "SASHI", "M", "貧乳！", "ALL", "MW", "このブス！", "OSHIMA", "MW", "年増は早く辞めろ！", "OSHIMA", "MW", "楽屋みたいに裸で\n握手会しろ！", "ALL", "M", "テレビで見るより\nブサイクだよな。", "ALL", "W", "テレビで見るより\nブサイクよね。", "SASHI", "MW", "ヲタクはヲタクやってろよ！", "SASHI", "MW", "アイドルって顔じゃないなぁ。", "SASHI", "M", "お前、最近天狗だよな。", "SASHI", "W", "あなた、最近天狗よね。", "SASHI", "M", "俺にも私信ちょうだいよ。", "SASHI", "MW", "させこ！", "MINE", "MW", "なんで辞めないの？", "MINE", "M", "とっとと辞めろよ！", "MINE", "W", "とっとと辞めなさいよ！", "MINE", "MW", "彼氏は元気？", "MAEDA", "M", "なんでお前がセンターなんだよ！", "MAEDA", "W", "なんであなたがセンターなの？", "SHIMA", "M", "あのじゃんけん\n八百長だろ？", "SHIMA", "W", "あのじゃんけん\n八百長でしょ？", "SHIMA", "M", "やる気ないなら\n帰れよ。", "SHIMA", "W", "やる気ないなら\n帰れば？", "SHIMA", "M", "なんでお前が推されるの？", "SHIMA", "W", "なんであなたが推されるの？", "ALL", "A", "ブサイク", "ALL", "A", "アイドル、ヤメロ", "ALL", "A", "ワタシハ、ユルサナイ", "ALL", "A", "オッパイ、サワル", "SASHI", "BROTHER", "Oh what a small bust...", "E-SASHI", "BROTHER", "I want touch your bust! Please!!", "E"};

	/// <summary>
	/// Five reactions with no terminator, so only the array length bounds them. This matches the
	/// five entries in MemberStr_name.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_flickmiss = {"てめぇ、ふざけんじゃねーぞ！", "ちょっと！\n乱暴にしないで！", "なんで剥がしちゃうの！？", "あー・・・\nかわいそう・・・", "ま、いっか・・・"};

	/// <summary>
	/// Also five entries with no terminator, the same count as MemberStr_name.
	/// </summary>
	[System.NonSerialized]
	public static string[] ConvStr_shake_bad = {"アンチ嫌い・・・", "はぁ・・・\n嫌だなぁ・・・", "私はアンチなんかに負けない！", "もう握手やだ・・", "・・・"};

	/// <summary>
	/// Entries of the form "WA:" or "EV:" plus two digits are control codes, and every other entry
	/// is text. EV codes run from 00 to 14, and "EV:03" appears twice in a row with text between.
	/// At one point "WA:10" comes after text with no EV entry before it. The array ends on "EV:14"
	/// with no text after it.
	/// </summary>
	[System.NonSerialized]
	public static string[] strTutorial = {"WA:15", "それでは、このゲームの遊び方を順を追って説明します。", "遊び方は簡単です。\n次々に握手にやってくるお客さんをどんどん剥がしていきましょう。", "握手の時間とか気にする必要はありません。お客さんが握手したら容赦なくすぐに剥がしちゃってください。", "では早速やってみましょう。", "EV:00", "WA:10", "お客さんが来ましたね。\nメンバーも快く笑顔で握手しています。", "さぁ剥がしましょう！\n剥がすには画面を下方向にフリックしてください。", "フリックとは画面を指で押して、画面上をなぞってから指を放す動きの事です。", "では下方向にフリックしましょう。", "EV:01", "WA:10", "そうです。\nでは続けてやっていきましょう。", "EV:02", "WA:10", "ちょっと待ってください。\nメンバーが握手を嫌がっていますね。", "彼は過去に暴言などを言ったアンチです。\n出禁を通告してありますので、握手させるわけにはいきませんよ。", "ここでは、今までとは逆に上方向にフリックしてください。\n握手せずにはじき飛ばすことができます。", "EV:03", "WA:10", "いいですね。\nではもう一回やっちゃいましょう。", "EV:03", "WA:10", "これが握手会の剥がしの基本です。\nこのように普通のお客さんは下フリック、\nアンチは上フリックを素早く行います。", "そして、できるだけたくさんのお客さんが\nアイドルと握手できるように働きましょう。", "ノーマルモードではこのフリックの方向を間違えると即ゲームオーバーです。\n注意して剥がしましょう。", "しかし剥がすのをもたもたして制限時間を超えてもいけませんよ。\n素早い判断が必要です。", "EV:04", "WA:10", "制限時間はこの点滅しているゲージに表示されています。ゲージが０になるまでにフリックしないといけません。", "メンバーの難易度が高いほど、制限時間は短くなっています。｢ぱぱる｣さんなどかなり早い判断が必要です。", "またこの制限時間は、プレイ中に一定時間が経過すると短くなります。", "EV:05", "WA:13", "このSPEEDUPが表示されると、制限時間が\n短くなります。\nより集中してプレイしましょう。", "EV:06", "WA:14", "次に粘着客について説明します。", "粘着客とはアンチではないのですが、剥がそうとしても粘って握手の手を離さないしつこいお客さんのことです。", "ではやってみましょう。", "EV:07", "WA:10", "このように一度下方向にフリックしても剥がれてくれないしつこいお客さん、それが粘着客です。困ったものですね。", "このようなお客さんはもうはじき飛ばすしかありません。\n上方向にフリックしてしまいましょう。", "EV:08", "WA:10", "成功です。このように一度優しく下方向にはがしても粘られたら、上方向にフリックしてください。", "少し分かりにくいかもしれませんが、上方向へのフリック指示が必ず画面に表示されますので大丈夫だと思います。", "WA:10", "最後にお客さんの種類について説明します。", "おおじまさんについてはアンチは常に固定でこの眼鏡です。", "ですが他のアイドルさんに関しては、プレイが始まるまでアンチが誰かはわかりません。", "EV:09", "WA:10", "ではりのんさんでプレイしてみましょう。", "EV:10", "WA:10", "りのんさんが嫌がっています。\n今回はこのおばさんがアンチだったようですね。", "このアンチキャラは一回のプレイ中はずっと同じですが、一度ゲームオーバーになると、他のお客さんに変わります。", "EV:11", "WA:10", "ではもう一度プレイしてみましょう。", "EV:12", "WA:10", "今回はこのおばさんは、アンチではありませんでした。", "EV:13", "WA:10", "今回はこの特殊な服の人がアンチだったようです。", "つまりその回のアンチをまず覚えて、素早くはがすようにすることが攻略のコツとなるわけです。", "みーたんとあちゃーんにはアンチが２人。\nぱぱるさんにはアンチが３人もいます。\n記憶力がより一層大事になりますね。", "WA:10", "遊び方の説明は以上です。", "それではあなたの手で、メンバーにとって\n素晴らしい握手会を演出しましょう！", "EV:14"};

	/// <summary>
	/// Has an empty body, so calling it does nothing. Because it is virtual, a subclass can
	/// override it.
	/// </summary>
	public virtual void Main()
	{
	}
}
