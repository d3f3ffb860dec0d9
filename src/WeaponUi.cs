using System.Collections;
using UnityEngine;

/// <summary>
/// One equipped-weapon slot of the lobby (main, sub, knife, throw): the weapon's name and
/// thumbnail, and the inventory entry behind it for the detail popups.
/// </summary>
public class WeaponUi : ListItemBase
{
	private InvenDB m_InvenDB = null;

	void OnDestroy()
	{
		m_InvenDB = null;
		Release();
	}

	/// <summary>
	/// Shows InItem (null empties the slot); the returned coroutine ends once the thumbnail loaded.
	/// </summary>
	public Coroutine Set(InvenDB InItem)
	{
		return StartCoroutine(CoSet(InItem));
	}

	private IEnumerator CoSet(InvenDB InItem)
	{
		m_InvenDB = InItem;
		ItemTableData data = (null != InItem) ? ClassSingleton<ItemManager>.Instance.GetItemData(InItem.m_ItemCode) : null;
		if (null != m_Content)
			m_Content.SetActive(null != data);
		if (null == data)
			yield break;

		SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(data.m_Name1Line));
		m_ThumbnailName = data.m_ImgName;
		m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InItem.m_ItemCode);
		yield return StartCoroutine(CoLoadThumbnail());
	}

	public int GetItemCode()
	{
		return (null != m_InvenDB) ? m_InvenDB.m_ItemCode : 0;
	}

	public Texture GetTexture()
	{
		return (null != m_TextureMain) ? m_TextureMain.mainTexture : null;
	}

	public bool IsInvenDB()
	{
		return null != m_InvenDB;
	}
}
