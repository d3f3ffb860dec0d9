/*
 * Fills one list entry for an advertised reward. SetData branches on the reward's type code; each
 * branch writes label text and picks a thumbnail name and folder, then SetData stores the type and
 * code and starts the thumbnail load. When the base loader finishes, CoLoadThumbnail arranges the
 * texture and calls ChangeTransform. ChangeTransform uses the stored type and code to choose a
 * rotation and scale. The thumbnail fields must therefore be set before LoadThumbnail runs.
 */
using UnityEngine;
using System.Collections;

public class AdvertiseInfo : ListItemBase
{
	/// <summary>
	/// Stays identity and is used for every non-item type; only c_qItem is rotated in Awake.
	/// </summary>
	private Quaternion	c_qCoin = Quaternion.identity;
	private Quaternion	c_qItem = Quaternion.identity;

	void Awake()
	{
		c_CoinScale = new Vector3(0.3f, 0.3f, 1.0f);
		c_ItemScale = new Vector3(0.125f, 0.125f, 1.0f);
		c_CharacterScale = new Vector3(0.4f, 0.4f, 1.0f);
		// Quaternion is a struct, so setting eulerAngles on the field changes it in place, tilting
		// item thumbnails by -38.53 degrees around z.
		c_qItem.eulerAngles = new Vector3(0.0f, 0.0f, -38.53f);
	}

	void OnDestroy()
	{

	}

	public void SetData(AdvertiseDB InData)
	{
		if (InData == null)
		{
			return;
		}
		// Type 1 is coin, 2 and 6 share the diamond branch, 3 is dollar, 4 is won and 5 is a table
		// item. Any other value sets no text, and the thumbnail load then uses whatever name and
		// folder the fields already held.
		if (InData.m_ItemType == 1)
		{
			OnCoin(InData);
		}
		else if (InData.m_ItemType == 2 || InData.m_ItemType == 6)
		{
			OnDia(InData);
		}
		else if (InData.m_ItemType == 3)
		{
			OnDollar(InData);
		}
		else if (InData.m_ItemType == 4)
		{
			OnWon(InData);
		}
		else if (InData.m_ItemType == 5)
		{
			OnItem(InData);
		}
		// Kept so that ChangeTransform, which runs only after the thumbnail has loaded, can still
		// tell this entry's type and item code.
		m_UniqueIndex = InData.m_ItemCode;
		m_ByteData = InData.m_ItemType;

		LoadThumbnail();
	}

	protected override IEnumerator CoLoadThumbnail(string InThumbnailName)
	{
		// Waits for the base load to complete, so the texture exists before it is arranged and
		// transformed.
		yield return base.CoLoadThumbnail(InThumbnailName);
		ArrangementTextureMain();
		ChangeTransform(m_ByteData, m_UniqueIndex);
	}

	private void OnCoin(AdvertiseDB InData)
	{
		SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_COIN));

		string strCount = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_COIN), InData.m_ItemCount);
		SetLabelMainText(strCount);

		m_ThumbnailName = "coin";
		m_ThumbnailFolder = "Item";
	}

	private void OnDia(AdvertiseDB InData)
	{
		SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DIA));

		string strCount = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DIA), InData.m_ItemCount);
		SetLabelMainText(strCount);

		m_ThumbnailName = "dia";
		m_ThumbnailFolder = "Item";
	}

	private void OnDollar(AdvertiseDB InData)
	{
		string strCount = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DOLLAR), InData.m_ItemCount);
		SetLabelMainText(strCount);

		m_ThumbnailName = "dollar";
		m_ThumbnailFolder = "Item";
	}

	private void OnWon(AdvertiseDB InData)
	{
		string strCount = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_WON), InData.m_ItemCount);
		SetLabelMainText(strCount);

		m_ThumbnailName = "won";
		m_ThumbnailFolder = "Item";

	}

	private void OnItem(AdvertiseDB InData)
	{
		// For type 5, m_ItemCount carries the item code used for the table lookup, not a quantity.
		ItemTableData Data = ClassSingleton<ItemManager>.Instance.GetItemData(InData.m_ItemCount);
		// An unknown item code clears both labels and leaves the thumbnail name and folder
		// unchanged.
		if (Data == null)
		{
			SetLabelMainText(string.Empty);
			SetLabelMainText(string.Empty);
			return;
		}

		string strName = ClassSingleton<LanguageManager>.Instance.Get(Data.m_Name1Line);
		SetLabelMainText(strName);

		// The second line shows the item period (m_ItemPeriod), formatted with the item-day text.
		string strPeriodAndCount = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ITEM_DAY), InData.m_ItemPeriod);
		SetLabelMainText(strPeriodAndCount);

		m_ThumbnailName = Data.m_ImgName;
		// Characters load from the Character folder; every other item's folder comes from
		// WeaponPVManager, looked up by item code.
		if (Data.m_Group1 == (byte)ItemGroup1.GameCharacter)
		{
			m_ThumbnailFolder = "Character";
		}
		else
		{
			m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InData.m_ItemCount);
		}
	}

	protected override void ChangeTransform(byte InItemType, int InItemCode)
	{
		if (null != m_TextureMain)
		{
			if (InItemType == 5)
			{
				ItemTableData Data = ClassSingleton<ItemManager>.Instance.GetItemData(InItemCode);
				// An item code with no table entry is treated like a non-character item: tilted,
				// with item scale.
				if (Data == null || Data.m_Group1 != (byte)ItemGroup1.GameCharacter)
				{
					m_TextureMain.transform.localRotation = c_qItem;
					m_TextureMain.transform.localScale = c_ItemScale;
				}
				else
				{
					m_TextureMain.transform.localRotation = Quaternion.identity;
					m_TextureMain.transform.localScale = c_CharacterScale;
				}
			}
			else
			{
				// All currency types share the identity rotation and coin scale.
				m_TextureMain.transform.localRotation = c_qCoin;
				m_TextureMain.transform.localScale = c_CoinScale;
			}
		}
	}
}
