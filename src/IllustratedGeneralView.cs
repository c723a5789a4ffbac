/*
 * Builds the summary page of the monster book. It counts the player's owned books per quality,
 * totals every attribute those books grant, and shows the totals with a fight-point score. Each
 * opening clears the shared dictionaries and reruns one chain: card counts, then per-book base,
 * level and star attributes, then set bonuses for groups whose owned books match every bookgrid of
 * their type, then the label text. Books come from the IllustratedBooksView singleton's
 * m_allBookInfo and rows from BaseDataMgr tables. An empty book list leaves every label unchanged.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedGeneralView : BaseView<IllustratedGeneralView>
{
	private UILabel m_attr;

	private UILabel m_fightNum;

	/// <summary>
	/// Maps each quality to its count label; every quality found in the book data needs an entry
	/// here, or the label update in GetQuanlityCardNum throws.
	/// </summary>
	private Dictionary<BookQuanlity, UILabel> m_quanlityNumLabels = new Dictionary<BookQuanlity, UILabel>();

	/// <summary>
	/// Number of owned books per quality, judged by each book's first card.
	/// </summary>
	public Dictionary<BookQuanlity, uint> m_quanlityCardNum = new Dictionary<BookQuanlity, uint>();

	/// <summary>
	/// Running total of attribute id to value across all owned books and set bonuses; SetResTip
	/// renders it.
	/// </summary>
	public Dictionary<uint, uint> m_allAddAttr = new Dictionary<uint, uint>();

	/// <summary>
	/// Book type to the distinct bookgrid values listed for it in SysMonsterBookBase.
	/// </summary>
	private Dictionary<uint, List<uint>> m_type = new Dictionary<uint, List<uint>>();

	/// <summary>
	/// Owned books grouped by bookId / 100, e.g. bookId 305 goes to group 3.
	/// </summary>
	private Dictionary<uint, List<PCustomDataType.PMonsterBook>> m_ownerType = new Dictionary<uint, List<PCustomDataType.PMonsterBook>>();

	protected override void Init()
	{
		base.Init();
		this.m_quanlityNumLabels[BookQuanlity.Green] = base.FindInChild<UILabel>("right_book/cards/green/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.Blue] = base.FindInChild<UILabel>("right_book/cards/blue/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.Red] = base.FindInChild<UILabel>("right_book/cards/red/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.White] = base.FindInChild<UILabel>("right_book/cards/white/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.Orange] = base.FindInChild<UILabel>("right_book/cards/orange/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.Violet] = base.FindInChild<UILabel>("right_book/cards/violet/count_bg/Label");
		this.m_quanlityNumLabels[BookQuanlity.Red] = base.FindInChild<UILabel>("right_book/cards/red/count_bg/Label");
		this.m_attr = base.FindInChild<UILabel>("left_book/attr_bg_top/Label");
		this.m_fightNum = base.FindInChild<UILabel>("left_book/fight/fight_bg/fight_num");
	}

	protected override void HandleAfterOpenView()
	{
		// Every accumulator below is built with += or Add, so without these clears a second
		// opening would count each book twice.
		this.m_allAddAttr.Clear();
		this.m_type.Clear();
		this.m_ownerType.Clear();
		this.m_quanlityCardNum.Clear();
		base.HandleAfterOpenView();
		// Order matters: SetAttrTip fills m_allAddAttr per book before CheckLevelState adds set
		// bonuses and renders the total.
		this.GetQuanlityCardNum();
		this.SetAttrTip();
	}

	public void GetQuanlityCardNum()
	{
		List<PCustomDataType.PMonsterBook> allBookInfo = Singleton<IllustratedBooksView>.Instance.m_allBookInfo;
		for (int i = 0; i < allBookInfo.Count; i++)
		{
			PCustomDataType.PMonsterBook pMonsterBook = allBookInfo[i];
			// Each book must hold at least one card; its first card's goodsId selects the
			// SysMonsterBookBase row whose quality is counted.
			PCustomDataType.PGoods pGoods = pMonsterBook.card[0];
			uint goodsId = pGoods.goodsId;
			SysMonsterBookBase dataById = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(goodsId);
			if (this.m_quanlityCardNum.ContainsKey((BookQuanlity)dataById.quality))
			{
				this.m_quanlityCardNum[(BookQuanlity)dataById.quality] += 1u;
			}
			else
			{
				this.m_quanlityCardNum[(BookQuanlity)dataById.quality] = 1u;
			}
		}
		// Only qualities that occur get their label written; labels for absent qualities keep
		// their previous text.
		using (Dictionary<BookQuanlity, uint>.Enumerator enumerator = this.m_quanlityCardNum.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<BookQuanlity, uint> current = enumerator.Current;
				this.m_quanlityNumLabels[current.Key].text = current.Value.ToString();
			}
		}
	}

	private void SetAttrTip()
	{
		for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_allBookInfo.Count; i++)
		{
			// Base attributes come from the first card's row; the level and star rows are matched
			// on bookgrid equal to bookId plus the book's current level or star, and either may be
			// null.
			SysMonsterBookBase dataById = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(Singleton<IllustratedBooksView>.Instance.m_allBookInfo[i].card[0].goodsId);
			SysMonsterBookLevelUp curlevelData = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>().Find((SysMonsterBookLevelUp g) => g.bookgrid == Singleton<IllustratedBooksView>.Instance.m_allBookInfo[i].bookId && g.level == Singleton<IllustratedBooksView>.Instance.m_allBookInfo[i].level);
			SysMonsterBookStarUp sysMonsterBookStarUp = BaseDataMgr.instance.GetDataListByType<SysMonsterBookStarUp>().Find((SysMonsterBookStarUp g) => g.bookgrid == Singleton<IllustratedBooksView>.Instance.m_allBookInfo[i].bookId && g.star == Singleton<IllustratedBooksView>.Instance.m_allBookInfo[i].star);
			// Each attribute entry is a pair: [0] is the attribute id and [1] the value.
			for (int j = 0; j < dataById.attribute.Length; j++)
			{
				uint key = dataById.attribute[j][0];
				if (this.m_allAddAttr.ContainsKey(key))
				{
					this.m_allAddAttr[dataById.attribute[j][0]] += dataById.attribute[j][1];
				}
				else
				{
					this.m_allAddAttr[dataById.attribute[j][0]] = dataById.attribute[j][1];
				}
			}
			if (curlevelData != null)
			{
				// With a star row, each level attribute adds value * star_att / 10000, truncated
				// to uint; e.g. star_att 5000 on a value of 100 adds 50, and the loop below then
				// adds the full 100 as well, 150 in all.
				if (sysMonsterBookStarUp != null)
				{
					for (int k = 0; k < curlevelData.attribute.Length; k++)
					{
						uint key = curlevelData.attribute[k][0];
						if (this.m_allAddAttr.ContainsKey(key))
						{
							float starRate = 0f;
							starRate = sysMonsterBookStarUp.star_att * 0.0001f;
							float scaledValue = curlevelData.attribute[k][1] * starRate;
							uint addValue = (uint)scaledValue;
							this.m_allAddAttr[curlevelData.attribute[k][0]] += addValue;
						}
						else
						{
							float starRate = sysMonsterBookStarUp.star_att * 0.0001f;
							float scaledValue = curlevelData.attribute[k][1] * starRate;
							uint addValue = (uint)scaledValue;
							this.m_allAddAttr[curlevelData.attribute[k][0]] = addValue;
						}
					}
				}
				// Runs whether or not a star row was found, so the unscaled level values are added
				// whenever a level row exists; with no level row neither level nor star values are
				// added.
				for (int l = 0; l < curlevelData.attribute.Length; l++)
				{
					uint key = curlevelData.attribute[l][0];
					if (this.m_allAddAttr.ContainsKey(key))
					{
						float value = curlevelData.attribute[l][1];
						uint addValue = (uint)value;
						this.m_allAddAttr[curlevelData.attribute[l][0]] += addValue;
					}
					else
					{
						float value = curlevelData.attribute[l][1];
						uint addValue = (uint)value;
						this.m_allAddAttr[curlevelData.attribute[l][0]] = addValue;
					}
				}
			}
		}
		// Set bonuses are added after all per-book values and before rendering.
		this.CheckLevelState();
	}

	/// <summary>
	/// Adds each [id, value] pair into m_allAddAttr; used for the set bonus rows.
	/// </summary>
	private void AddAttr(uint[][] attr)
	{
		for (int i = 0; i < attr.Length; i++)
		{
			uint key = attr[i][0];
			if (this.m_allAddAttr.ContainsKey(key))
			{
				this.m_allAddAttr[attr[i][0]] += attr[i][1];
			}
			else
			{
				this.m_allAddAttr[attr[i][0]] = attr[i][1];
			}
		}
	}

	public void CheckLevelState()
	{
		// Groups every configured book's bookgrid under its type, ignoring repeats, giving the
		// number of books that make a full set.
		List<SysMonsterBookBase> dataListByType = BaseDataMgr.instance.GetDataListByType<SysMonsterBookBase>();
		for (int i = 0; i < dataListByType.Count; i++)
		{
			if (this.m_type.ContainsKey(dataListByType[i].type))
			{
				if (!this.m_type[dataListByType[i].type].Contains(dataListByType[i].bookgrid))
				{
					this.m_type[dataListByType[i].type].Add(dataListByType[i].bookgrid);
				}
			}
			else
			{
				this.m_type[dataListByType[i].type] = new List<uint>();
				this.m_type[dataListByType[i].type].Add(dataListByType[i].bookgrid);
			}
		}
		// Groups owned books by bookId / 100; these keys are compared with the type keys below.
		for (int j = 0; j < Singleton<IllustratedBooksView>.Instance.m_allBookInfo.Count; j++)
		{
			if (this.m_ownerType.ContainsKey(Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j].bookId / 100u))
			{
				this.m_ownerType[Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j].bookId / 100u].Add(Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j]);
			}
			else
			{
				this.m_ownerType[Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j].bookId / 100u] = new List<PCustomDataType.PMonsterBook>();
				this.m_ownerType[Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j].bookId / 100u].Add(Singleton<IllustratedBooksView>.Instance.m_allBookInfo[j]);
			}
		}
		using (Dictionary<uint, List<PCustomDataType.PMonsterBook>>.Enumerator enumerator = this.m_ownerType.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, List<PCustomDataType.PMonsterBook>> current = enumerator.Current;
				// A bonus applies only when the owned count for a group equals the number of
				// distinct bookgrids of the same type, so partly collected groups add nothing.
				if (this.m_type.ContainsKey(current.Key) && current.Value.Count == this.m_type[current.Key].Count)
				{
					uint[] levels = new uint[current.Value.Count];
					uint[] qualities = new uint[current.Value.Count];
					for (int k = 0; k < current.Value.Count; k++)
					{
						levels[k] = current.Value[k].level;
						// Quality is read from the first card, as in GetQuanlityCardNum.
						qualities[k] = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(current.Value[k].card[0].goodsId).quality;
					}
					// Each minimum is the weakest book of the group, so the tier is limited by it.
					uint minLevel = this.SeachMinLevel(levels);
					uint minQuality = this.SeachMinLevel(qualities);
					uint levelRes = 0u;
					uint qualityRes = 0u;
					// m_resQuan and m_resLevel must hold an entry for every complete group, or
					// indexing throws. The tier is the highest threshold at or below the minimum:
					// thresholds [2, 4, 6] with minimum 3 give 2. If the minimum is below the
					// first threshold, the tier stays 0.
					if (Singleton<IllustratedBooksView>.Instance.m_resQuan[current.Key][0] <= minQuality)
					{
						for (int l = Singleton<IllustratedBooksView>.Instance.m_resQuan[current.Key].Count - 1; l >= 0; l--)
						{
							if (minQuality >= Singleton<IllustratedBooksView>.Instance.m_resQuan[current.Key][l])
							{
								qualityRes = Singleton<IllustratedBooksView>.Instance.m_resQuan[current.Key][l];
								break;
							}
						}
					}
					// Adds the attributes of the first quality-res row for this type and tier;
					// when no row matches, nothing is added.
					List<SysMonsterBookQualityres> qualityResList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookQualityres>();
					SysMonsterBookQualityres sysMonsterBookQualityres = new SysMonsterBookQualityres();
					for (int m = 0; m < qualityResList.Count; m++)
					{
						if (qualityResList[m].type == current.Key && qualityRes == qualityResList[m].quality_res)
						{
							sysMonsterBookQualityres = qualityResList[m];
							this.AddAttr(sysMonsterBookQualityres.attribute);
							break;
						}
					}
					if (Singleton<IllustratedBooksView>.Instance.m_resLevel[current.Key][0] <= minLevel)
					{
						for (int n = Singleton<IllustratedBooksView>.Instance.m_resLevel[current.Key].Count - 1; n >= 0; n--)
						{
							if (minLevel >= Singleton<IllustratedBooksView>.Instance.m_resLevel[current.Key][n])
							{
								levelRes = Singleton<IllustratedBooksView>.Instance.m_resLevel[current.Key][n];
								break;
							}
						}
					}
					// Adds the first level-res row matching this type and level tier, if any.
					List<SysMonsterBookLevelres> levelResList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelres>();
					SysMonsterBookLevelres sysMonsterBookLevelres = new SysMonsterBookLevelres();
					for (int p = 0; p < levelResList.Count; p++)
					{
						if (levelResList[p].type == current.Key && levelRes == levelResList[p].level_res)
						{
							sysMonsterBookLevelres = levelResList[p];
							this.AddAttr(sysMonsterBookLevelres.attribute);
							break;
						}
					}
				}
			}
		}
		// Renders the combined totals once all bonuses have been summed.
		this.SetResTip(this.m_allAddAttr, this.m_attr);
	}

	private void SetResTip(Dictionary<uint, uint> dic, UILabel label)
	{
		// With no attributes both labels keep their old text.
		if (dic.Count <= 0)
		{
			return;
		}
		List<PCustomDataType.PKeyValue> pKeyValueBySysVo = this.GetPKeyValueBySysVo(dic);
		string attrByPKeyValue = this.GetAttrByPKeyValue(pKeyValueBySysVo);
		label.text = attrByPKeyValue;
		Dictionary<PropertyConst, int> dictionary = new Dictionary<PropertyConst, int>();
		using (Dictionary<uint, uint>.Enumerator enumerator = dic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, uint> current = enumerator.Current;
				// Attribute ids are cast straight to PropertyConst, so they must share its
				// numbering; values are cast to int.
				dictionary[(PropertyConst)current.Key] = (int)current.Value;
			}
		}
		// The fight point is computed from the same totals shown in the text, with AttType.phy.
		uint num = GoodsConst.CalcFightPoint(dictionary, AttType.phy, 0, true);
		this.m_fightNum.text = num.ToString();
		Debug.Log("fight:" + num);
	}

	public List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(Dictionary<uint, uint> dic)
	{
		// Returns null on an empty dictionary; SetResTip checks for empty before calling, so
		// GetAttrByPKeyValue never gets null from there.
		if (dic.Count < 1)
		{
			return null;
		}
		List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		using (Dictionary<uint, uint>.Enumerator enumerator = dic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, uint> current = enumerator.Current;
				PCustomDataType.PKeyValue pKeyValue = new PCustomDataType.PKeyValue();
				pKeyValue.key = current.Key;
				pKeyValue.val = current.Value;
				list.Add(pKeyValue);
			}
		}
		return list;
	}

	private string GetAttrByPKeyValue(List<PCustomDataType.PKeyValue> attr)
	{
		string text = string.Empty;
		for (int i = 0; i < attr.Count; i++)
		{
			// Key 0 is skipped. Each shown attribute becomes one line: a name, a full-width colon,
			// then the value, ending in a newline.
			if (attr[i].key != 0u)
			{
				// Special properties format their value from the whole list, not just this entry.
				if (PlayerConst.IsSpecialPro(attr[i].key))
				{
					text = text + PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true) + "：";
					text += PlayerConst.GetSpecialPropertyByList(attr[i], attr);
					text += "\n";
				}
				else
				{
					text = text + PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, false) + "：";
					// Percent properties are formatted by VoUtils.GetAttr; others print the raw
					// number.
					if (VoUtils.IsPercent((PropertyConst)attr[i].key))
					{
						text += VoUtils.GetAttr(attr[i].val, 0uL);
					}
					else
					{
						text += attr[i].val.ToString();
					}
					text += "\n";
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Returns the smallest element by swapping it into lvl[0]; the caller's array is reordered in
	/// place. E.g. [5, 3, 7]: the i = 0 pass swaps 5 and 3, so 3 is returned. A single-element
	/// array is returned as is; an empty one throws.
	/// </summary>
	private uint SeachMinLevel(uint[] lvl)
	{
		uint result = 0u;
		for (int i = 0; i < lvl.Length - 1; i++)
		{
			for (int j = 1; j < lvl.Length; j++)
			{
				uint temp = 0u;
				if (lvl[i] > lvl[j])
				{
					temp = lvl[i];
					lvl[i] = lvl[j];
					lvl[j] = temp;
				}
			}
		}
		result = lvl[0];
		return result;
	}
}
