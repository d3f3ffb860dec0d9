using UnityEngine;

/// <summary>
/// Cell for one costume or item whose time has run out: thumbnail and name only.
/// </summary>
public class ListItem_Expiration : ListItemBase
{
    ////////////////////////////////////////////////////////////

    // 코스튬, 기간이 만료된 아이템 리스트 셋팅하기
    public void Set(int InItemCode, UIScrollView InScrollView)
    {
        // 스크롤뷰 저장
        SetUIScrollView(InScrollView);

        // 아이템 이름 출력 라벨?
        SetLabelMainText(string.Empty);

        // 이미지는 스프라이트, 텍스쳐 둘 다 있을 수 있으니까 얘네 둘부터 off 시켜준다
        OnOffSpriteMain(false);
        // Both image slots start hidden; the category branch below turns on the one it fills.
        // Unhandled groups show no image.
        OnOffTextureMain(false);

        // 리스트에 표시할 아이템 id에 해당하는 아이템 데이터베이스를 긁어온다
        ItemTableData ItemData = ClassSingleton<ItemManager>.Instance.GetItemData(InItemCode);
        if (null == ItemData)
        {
            // An unknown code leaves the cell with a blank name and no image.
            return;
        }

        // 캐릭터 카테고리
        if (ItemData.m_Group1 == (byte)ItemGroupOne.Character)
        {
            OnOffSpriteMain(true);
            SetSpriteMain(ItemData.m_ImgName);
        }
        // 무기류 카테고리
        else if (ItemData.m_Group1 == (byte)ItemGroupOne.WeaponMain ||
            ItemData.m_Group1 == (byte)ItemGroupOne.WeaponSub ||
            ItemData.m_Group1 == (byte)ItemGroupOne.WeaponMelee)
        {
            OnOffTextureMain(true);
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InItemCode);
            m_ThumbnailName = ItemData.m_ImgName;
            LoadThumbnail();
        }
        // 그냥 던지는 아이템 카테고리
        else if(ItemData.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
        {
            OnOffTextureMain(true);
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InItemCode);
            m_ThumbnailName = ItemData.m_ImgName;
            LoadThumbnail();
        }

        ////////////////////////////////////
        // 아이템 이름 출력

        SetLabelMainText(ClassSingleton<LanguageManager >.Instance.Get(
            ItemData.m_Name1Line));

    }

}
