/*
 * Builds SubForm instances for talk dialogs, event lists and news pages. Talk texts are
 * tab-separated records: the first two fields are parsed as a character index and a next index,
 * and the remaining fields become pages shown one at a time through a TextLayout. Placeholders
 * like <0> are filled from arg before the record is split. The message-id MakeTalkForm swaps a few
 * stored records for inline texts chosen by Jp() and the save flag ints[14], MakeEvent parses
 * id&text pairs, and MakeNews lays out an article and derives its page count.
 */
namespace form
{
	using System;
	using java.lang;
	using kairo.unity.ui;
	using kairo.unity.util;
	using main;
	
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Looks up the record for msgId in AppData.talks_ and replaces it for ids 113, 114, 115,
		/// 91 and 126. It then substitutes arg and splits the record. The record needs at least
		/// three tab fields: character index, next index, and one or more pages.
		/// </summary>
		public static SubForm MakeTalkForm(int msgId, string arg = null)
		{
			AppData appData = AppData.GetInstance();
			string textId = AppData.talks_[msgId];
			if (Jp())
			{
				// When ints[14] is 1, the 113 text states the lottery sum in dollars instead of
				// yen. Outside Jp(), the 114, 115 and 91 texts also put a $ before the money
				// placeholder.
				if (appData.sysSave_.ints[14] == 1)
				{
					if (msgId == 113)
					{
						textId = string.Concat(new string[]
						{
							"84\t-1\t",
							LT("どうも、こんにちわ。"),
							"\t",
							LT("先日まで熱海の温泉でバナナを食べワニを観察する日々を送ってたのですが追い出されてしまいました…"),
							"\t",
							LT("なんとか歩いて近くまで来ましたが、さっき宝くじが$6,000,000ほど当たっていたので今後は買い物を満喫しようと思ってます。"),
							"\t",
							LT("よろしくね。")
						});
					}
					if (msgId == 114)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
							"\t",
							LT("来年もランク上位を目指して頑張りましょう。")
						});
					}
					if (msgId == 115)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
							"\t",
							LT("全国ランクは売上だけではなくて、評判や品質も審査の対象になるようです。"),
							"\t",
							LT("来年もランク上位を目指して頑張りましょう。")
						});
					}
					if (msgId == 91)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("今年もっとも売上が高かった店舗は…"),
							"\t",
							LT("年間売上は<0>で、<1>がｴﾝﾄﾘｰされました。"),
							"\t ",
							LT("さっそく見に行きましょう。")
						});
					}
				}
				else
				{
					if (msgId == 113)
					{
						textId = string.Concat(new string[]
						{
							"84\t-1\t",
							LT("どうも、こんにちわ。"),
							"\t",
							LT("先日まで熱海の温泉でバナナを食べワニを観察する日々を送ってたのですが追い出されてしまいました…"),
							"\t",
							LT("なんとか歩いて近くまで来ましたが、さっき宝くじが6億円ほど当たっていたので今後は買い物を満喫しようと思ってます。"),
							"\t",
							LT("よろしくね。")
						});
					}
					if (msgId == 114)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
							"\t",
							LT("来年もランク上位を目指して頑張りましょう。")
						});
					}
					if (msgId == 115)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
							"\t",
							LT("全国ランクは売上だけではなくて、評判や品質も審査の対象になるようです。"),
							"\t",
							LT("来年もランク上位を目指して頑張りましょう。")
						});
					}
					if (msgId == 91)
					{
						textId = string.Concat(new string[]
						{
							"-1\t-1\t",
							LT("今年もっとも売上が高かった店舗は…"),
							"\t",
							LT("年間売上は<0>で、<1>がｴﾝﾄﾘｰされました。"),
							"\t ",
							LT("さっそく見に行きましょう。")
						});
					}
				}
			}
			else if (appData.sysSave_.ints[14] == 1)
			{
				if (msgId == 113)
				{
					textId = string.Concat(new string[]
					{
						"84\t-1\t",
						LT("どうも、こんにちわ。"),
						"\t",
						LT("先日まで熱海の温泉でバナナを食べワニを観察する日々を送ってたのですが追い出されてしまいました…"),
						"\t",
						LT("なんとか歩いて近くまで来ましたが、さっき宝くじが$6,000,000ほど当たっていたので今後は買い物を満喫しようと思ってます。"),
						"\t",
						LT("よろしくね。")
					});
				}
				if (msgId == 114)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("全国ランクは<0>位でした。<br>あわせて賞金$<1>をいただきました。"),
						"\t",
						LT("来年もランク上位を目指して頑張りましょう。")
					});
				}
				if (msgId == 115)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("全国ランクは<0>位でした。<br>あわせて賞金$<1>をいただきました。"),
						"\t",
						LT("全国ランクは売上だけではなくて、評判や品質も審査の対象になるようです。"),
						"\t",
						LT("来年もランク上位を目指して頑張りましょう。")
					});
				}
				if (msgId == 91)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("今年もっとも売上が高かった店舗は…"),
						"\t",
						LT("年間売上は$<0>で、<1>がｴﾝﾄﾘｰされました。"),
						"\t ",
						LT("さっそく見に行きましょう。")
					});
				}
			}
			else
			{
				if (msgId == 113)
				{
					textId = string.Concat(new string[]
					{
						"84\t-1\t",
						LT("どうも、こんにちわ。"),
						"\t",
						LT("先日まで熱海の温泉でバナナを食べワニを観察する日々を送ってたのですが追い出されてしまいました…"),
						"\t",
						LT("なんとか歩いて近くまで来ましたが、さっき宝くじが6億円ほど当たっていたので今後は買い物を満喫しようと思ってます。"),
						"\t",
						LT("よろしくね。")
					});
				}
				if (msgId == 114)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
						"\t",
						LT("来年もランク上位を目指して頑張りましょう。")
					});
				}
				if (msgId == 115)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("全国ランクは<0>位でした。<br>あわせて賞金<1>をいただきました。"),
						"\t",
						LT("全国ランクは売上だけではなくて、評判や品質も審査の対象になるようです。"),
						"\t",
						LT("来年もランク上位を目指して頑張りましょう。")
					});
				}
				if (msgId == 91)
				{
					textId = string.Concat(new string[]
					{
						"-1\t-1\t",
						LT("今年もっとも売上が高かった店舗は…"),
						"\t",
						LT("年間売上は<0>で、<1>がｴﾝﾄﾘｰされました。"),
						"\t ",
						LT("さっそく見に行きましょう。")
					});
				}
			}
			// This check runs after the language branches, so 126 gets the same text whatever Jp()
			// and ints[14] are.
			if (msgId == 126)
			{
				textId = string.Concat(new string[]
				{
					"-1\t-1\t",
					LT("配置替えでは、店舗を空きスペースにそのまま移動することができます。"),
					"\t",
					LT("階段などは移動ができないのでお気を付け下さい。")
				});
			}
			// Placeholders are filled before splitting so that every page receives the values. A
			// null arg skips the call and leaves markers like <0> in the text.
			if (arg != null)
			{
				textId = StringUtil.Replace(textId, arg);
			}
			// Example for 114: the record splits into "-1", "-1" and two page strings, so textAry_
			// gets two pages.
			string[] parts = StringUtil.Split(textId, "\t");
			Log.Info("#" + parts[0] + "#", null);
			int number = JInteger.ParseInt(parts[0]);
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// humanCharaIndex_ comes from parts[0]: 84 for message 113, and -1 for the other texts
			// replaced above.
			subForm.humanCharaIndex_ = number;
			subForm.nextIndex_ = JInteger.ParseInt(parts[1]);
			// Pages are every field after the two header fields. textIdx_ starts at 0 and the
			// first page is loaded into the layout immediately.
			subForm.textAry_ = new string[parts.Length - 2];
			JSystem.Arraycopy(parts, 2, subForm.textAry_, 0, parts.Length - 2);
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			return subForm;
		}
		/// <summary>
		/// Sets up the same dialog without a lookup. The caller supplies the character index, and
		/// every tab field of text becomes a page. Because there is no header, nextIndex_ is fixed
		/// at -1.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text, string arg)
		{
			if (arg != null)
			{
				text = StringUtil.Replace(text, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaIndex_ = characterIndex;
			subForm.nextIndex_ = -1;
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			return subForm;
		}
		/// <summary>
		/// Each tab field, after arg is substituted, must hold an id and a text joined by &amp;.
		/// For example, "3&amp;Go" yields eventIds_ 3 and eventTexts_ "Go". Unlike the talk
		/// builders, arg is substituted here without a null check.
		/// </summary>
		public static SubForm MakeEvent(string var_event, string arg)
		{
			var_event = StringUtil.Replace(var_event, arg);
			string[] parts = StringUtil.Split(var_event, "\t");
			SubForm subForm = new SubForm();
			subForm.eventIds_ = new int[parts.Length];
			subForm.eventTexts_ = new string[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				string[] array = StringUtil.Split(parts[i], "&", false, false, false);
				subForm.eventIds_[i] = JInteger.ParseInt(array[0]);
				subForm.eventTexts_[i] = array[1];
			}
			subForm.type_ = 9;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// eventAnim_ always gets four zeroed slots, whatever the number of entries.
			subForm.eventAnim_ = new int[4];
			return subForm;
		}
		/// <summary>
		/// Starts from the stored news text with arg filled in. Ids 17, 9 and 8 then replace that
		/// text with inline articles whose money amounts come from YEN.
		/// </summary>
		public static SubForm MakeNews(int id, string arg)
		{
			AppData appData = AppData.GetInstance();
			string text = StringUtil.Replace(appData.newsTexts_[id], arg);
			if (id == 17)
			{
				// Article 17 uses a third placeholder <2>, so the YEN amount is appended to arg as
				// one more tab field.
				text = StringUtil.Replace(LT("　このほど、<0>の<1>で大量の買物をしていくお客さんが出現。なんでも<2>を超える買物をしていったとのこと。レジを担当した店員も｢まさか、うちの店であんなにも買っていってくれるとは…｣とコメント。<0>は地域にしっかりと根付いてきた証拠ともとれる新たな足跡を残したようです。"), arg + "\t" + YEN("万円", (long)100));
			}
			if (id == 9)
			{
				text = StringUtil.Replace(LT("　なんと、<0>が月間<1>の売上を達成したことがわかりました。集計をしていた編集部内でも驚きの声があがり、百貨店業界でも話題騒然となっております。売上の秘密を探ろうと編集部員が変装してお店に潜入したところ、「綺麗な店内と、鮮やかな店の並び。充実した買い物ができました」と編集長の許可を得ずにたくさんのおみやげを買ってきました。はたして次号が発行できるか心配な情勢でもあります。"), arg);
			}
			if (id == 8)
			{
				text = StringUtil.Replace(LT("　編集部の集計によると、<0>がなんと月間<1>の売上を達成したことが判明しました。さっそく編集部で電話取材を試みたところ「え、そうなんですか。初めて知りましたけどすごいですね」とパートのおばさんも喜んでいました。売上の伸びに応じて新しいお店の導入も進むと嬉しいですね。おめでとう。"), arg);
			}
			SubForm subForm = new SubForm();
			subForm.type_ = 13;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.name_ = appData.newsTitles_[id];
			subForm.text_ = text;
			// Only text goes into the layout, and Flush runs before GetHeight is read for the page
			// count.
			subForm.textLay_ = new TextLayout(false, true);
			subForm.textLay_.SetSize(159f, 106f);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(6);
			subForm.textLay_.SetText(text);
			subForm.textLay_.Flush();
			subForm.page_ = 0;
			// (height + 6) / 18 counts lines, and adding 5 before dividing by 6 rounds up to pages
			// of six lines. For example, a height of 120 gives 126 / 18 = 7 lines, then (7 + 5) /
			// 6 = 2 pages.
			subForm.pagesNum_ = ((subForm.textLay_.GetHeight() + 6) / 18 + 5) / 6;
			// Titles for 17, 9 and 8 are overridden after layout, so they never affect the page
			// count.
			if (id == 17)
			{
				subForm.name_ = StringUtil.Replace(LT("<0>のお買い物"), YEN("万", (long)100));
			}
			if (id == 9)
			{
				subForm.name_ = StringUtil.Replace(LT("月間売上<0>"), YEN("万", (long)5000));
			}
			if (id == 8)
			{
				subForm.name_ = StringUtil.Replace(LT("月間売上<0>"), YEN("万", (long)500));
			}
			return subForm;
		}
		/// <summary>
		/// Although this is an instance method, it stores into the static SubForm.tenant. The value
		/// is therefore shared by all SubForm instances, and the last call wins.
		/// </summary>
		public void SetTenant(data_kasa.Tenant in_tenant)
		{
			SubForm.tenant = in_tenant;
		}
	}
}
