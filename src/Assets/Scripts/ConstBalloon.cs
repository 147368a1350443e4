// 吹き出しなどの固定テキスト
public static class ConstBalloon
{
	/// <summary>
	/// These values are fixed for the whole game.
	/// </summary>
	public static class Game
	{
		public const string APP_TITLE = "赤ちゃんの人生";
		public const string APP_IOS_URL = "";	//スマホでのみ使う
		public const string APP_ARD_URL = "";	//スマホでのみ使う
	}

	public static class NewGameTalk
	{
		/// <summary>
		/// The trailing empty entry matches the empty string that each BabyTalk speech ends with.
		/// </summary>
		public static readonly string[] Talk = {
			"ようこそ 赤ちゃんの国へ",
			"ここでは 赤ちゃんに 名前を付けて 人生を 見守ります",
			"人生の 結果で お金が 稼げます 目標金額を 目指しましょう",
			""
		};
	}

	public static class StartDisplayTalk
	{
		/// <summary>
		/// This line is kept apart from the random Talk array below and is not drawn from it.
		/// </summary>
		public const string InitialTalk = "「はじめる」を 押して 赤ちゃんに 会いに行こう";

		//全年代のランダム吹き出し。セクションが進むと後ろが解放される
		public static readonly string[] Talk = {
			"今日は どんな 赤ちゃんに 会えるかな",
			"名前で 人生が 変わるらしい",
			"素質は 5つまで 選べます",
			"同じ名前なら 同じ運命",
			"記録ボタンで 稼いだお金が 見られます",
			"挑戦は 自信を持って",
			"赤ちゃんは 泣くのが 仕事",
			"いい名前を 思いついた？",
			"人生いろいろ",
			"Lvが高いほど 稼げる人生",
			"たまに 変わった 赤ちゃんが いるらしい",
			"職業は 素質で 決まる",
			"ミルクの時間です",
			"目標まで あと少し？",
			"世界が 広がってきた",
			"レアな 赤ちゃんに 会えるかも",
			"お金持ちへの 道は 続く",
			"伝説の 名前が あるらしい",
			"億万長者も 夢じゃない",
			"兆の 世界へ ようこそ",
			"京の 世界が 見えてきた",
			"ここまで 来たら 世界一"
		};
	}

	public static class NextGameTalk
	{
		//セクション1~8をクリアした時
		public static readonly string[][] Talk = {
			new string[] { "目標達成！ 次は 1000万円を 目指そう", "" },
			new string[] { "目標達成！ レアな 赤ちゃんも 来るように なったよ", "" },
			new string[] { "目標達成！ 次は 1000億円", "" },
			new string[] { "目標達成！ 次は 1兆円", "" },
			new string[] { "目標達成！ 次は 10兆円", "" },
			new string[] { "目標達成！ 次は 100兆円", "" },
			new string[] { "目標達成！ 次は 1000兆円", "" },
			new string[] { "目標達成！ 最後の目標 1京円へ", "" }
		};
	}

	public static class BabyTalk
	{
		//1つの赤ちゃんに3つ。名付け前、名付け後、素質を選んだ後
		public static readonly string[][][] NORMAL = {
			Set("ばぶー", "いい名前 ばぶ", "いってきます"),
			Set("おぎゃー", "うれしい おぎゃー", "人生 がんばる"),
			Set("あうー", "その名前 気に入った", "行ってくるね"),
			Set("だぁー", "ありがとう だぁー", "大きく なるよ"),
			Set("んまー", "んまんま", "じゃあね"),
			Set("ふぇぇ", "ふぇ… すき", "いってくる"),
			Set("きゃっきゃっ", "たのしい 名前", "冒険に 出発"),
			Set("すやすや", "むにゃ… いい名前", "おやすみ また あとで")
		};

		/// <summary>
		/// The rarer tables are smaller: Rare has 4 babies, SRare 2, and SSRare and SSSRare 1 each.
		/// </summary>
		public static readonly string[][][] Rare = {
			Set("キラキラ ばぶー", "輝く 名前を ありがとう", "輝く 人生へ"),
			Set("ぼくは ちょっと 特別", "特別な 名前だね", "特別な 人生を"),
			Set("運命を 感じる", "運命の 名前", "運命へ 出発"),
			Set("幸運の 赤ちゃんです", "幸運の 名前", "幸運を つかむよ")
		};

		public static readonly string[][][] SRare = {
			Set("まばゆい 赤ちゃんが 現れた", "まばゆい 名前だ", "まばゆい 人生へ"),
			Set("星から 来た 赤ちゃん", "星の 名前だね", "星の 人生へ")
		};

		public static readonly string[][][] SSRare = {
			Set("虹色の 赤ちゃんが 現れた", "虹色の 名前", "虹の 向こうへ")
		};

		public static readonly string[][][] SSSRare = {
			Set("伝説の 赤ちゃんが 現れた", "伝説の 名前", "伝説の 人生へ")
		};

		//吹き出し3つ。名付け前には名前を聞く。最後に空を入れて止める
		private static string[][] Set(string before, string named, string decided)
		{
			// The first speech gets the naming prompt appended and the second the status prompt,
			// while the third is used as given. For example, Set("ばぶー", …)[0][0] is "ばぶー (名前を
			// 付けてね)".
			return new string[][] {
				new string[] { before + " (名前を 付けてね)", "" },
				new string[] { named + " (素質を 5つ 選んでね)", "" },
				new string[] { decided, "" }
			};
		}
	}

	public static class Fight
	{
		/// <summary>
		/// Holds thirteen fixed lines.
		/// </summary>
		public static readonly string[] TEXT = {
			"自信満々で 挑む",
			"ちょっと 不安",
			"全力で 挑む",
			"なんとなく 挑む",
			"勢いで 挑む",
			"慎重に 挑む",
			"友達と 挑む",
			"一人で 挑む",
			"笑顔で 挑む",
			"泣きながら 挑む",
			"夢を 信じて 挑む",
			"運に 任せる",
			"とりあえず やってみる"
		};
	}
}
