/*
 * Tests the photo viewer on pairs of JPEG files written into GAME_DATA. Pairs writes matching _A
 * and _B files named by timestamp, and Load opens Photo_View. Blocks and ListY read the list back
 * so the tests can check dates, lazy texture loading, scrolling, landscape mode, deletion and
 * paging. Swipes run for a fixed time before positions and scrollbar values are read. Files are
 * deleted between loads to cover short and empty lists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewTests : Harness
{
    void Pairs(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each name is a 14-digit stamp from year to second, with i as its last digit. For
            // that reason i must stay below 10.
            WritePhoto($"2024030509150{i}_A.jpg");
            WritePhoto($"2024030509150{i}_B.jpg");
        }
    }

    /// <summary>The portrait list's blocks, top first.</summary>
    static View_Block[] Blocks => Engine.Objects.Where(g => g.name == "Block" && g.transform.parent.gameObject.name == "Photo_Base")
        .OrderByDescending(g => g.transform.localPosition.y).Select(g => g.GetComponent<View_Block>()).ToArray();

    /// <summary>
    /// ListY is 0 at the top of the list and rises as the list scrolls, which the range checks
    /// below rely on.
    /// </summary>
    static float ListY => Get<RectTransform>("Photo_Base").localPosition.y;

    [Fact]
    public void BrowsingListsThePairsScrollsAndLoadsAsItGoes()
    {
        // A lone _A file with no _B partner is expected to be removed on load. Only the six
        // complete pairs become blocks.
        WritePhoto("20231224183000_A.jpg");
        Pairs(6);
        Load("Photo_View");
        Assert.False(File.Exists(Path.Combine(Data, "20231224183000_A.jpg")));
        Assert.Equal(6, Blocks.Length);
        Assert.Equal("Date:2024/03/05 09:15", Blocks[0].Date.text);
        Assert.Null(Find("NoData"));
        // Block 4 starts with no texture. After scrolling it holds its 16-pixel-wide photo, while
        // block 0 holds a texture with no pixels.
        Assert.Null(Blocks[4].Befor.Image.texture);

        Player.Swipe(540, 400, 540, 1400, 0.3f);
        Engine.Run(1.5f);
        Assert.InRange(ListY, 720f, 1100f);
        Assert.True(Get<Scrollbar>("Scrollbar").value > 0);
        Assert.Equal(16, Blocks[4].Befor.Image.texture.width);
        Assert.Empty(((Texture2D)Blocks[0].Befor.Image.texture).GetPixels());

        // With every photo deleted, the viewer shows NoData and no landscape button.
        foreach (string f in Directory.GetFiles(Data, "*.jpg")) File.Delete(f);
        Load("Photo_View");
        Assert.NotNull(Find("NoData"));
        Assert.Null(Find("Button_Land"));
    }

    [Fact]
    public void LandscapeSetFollowsTheDevice()
    {
        Pairs(3);
        Load("Photo_View");
        Call("ViewManager.Land_Open");
        Assert.NotNull(Find("LandSet"));
        Assert.Null(Find("PortSet"));
        Cmd("orient LandscapeLeft");
        Assert.NotNull(Find("Guide_text_Land"));
        Assert.Null(Find("Guide_text"));

        Player.Swipe(200, 900, 900, 900, 0.3f);
        Engine.Run(1);
        // Scrolling in landscape also moves the portrait list, so both scrollbars share one value
        // and ListY has left 0.
        float land = Get<Scrollbar>("Scrollbar_Land").value;
        Assert.True(land > 0);
        Assert.Equal(land, Get<Scrollbar>("Scrollbar").value);
        Assert.True(ListY > 0);

        Cmd("orient Portrait");
        Assert.NotNull(Find("Guide_text"));
        Assert.Null(Find("Guide_text_Land"));
        Call("ViewManager.Land_Close");
        Assert.NotNull(Find("PortSet"));
        Assert.Null(Find("LandSet"));
        Assert.NotNull(Find("Scrollbar"));
    }

    [Fact]
    public void OpeningAPairAndDeletingItTakesTwoPresses()
    {
        Pairs(1);
        Load("Photo_View");
        // A click at (10, 10) on the only block opens Image_Base, with both photos at the written
        // width of 16.
        Call("View_Click.OnPointerClick", "10", "10");
        Assert.NotNull(Find("Image_Base"));
        Assert.Equal(16, Get<RawImage>("Image_Base_Befor").texture.width);
        Assert.Equal(16, Get<RawImage>("Image_Base_After").texture.width);
        // A short sideways swipe moves the pair by its length; only a long one snaps it aside.
        Player.Swipe(600, 900, 500, 900, 0.3f);
        Engine.Run(1);
        // The swipe from 600 to 500 covers 100 pixels, so x lands near -100.
        Assert.InRange(Get<RectTransform>("Image_Base").localPosition.x, -101f, -90f);

        // The first press only shows the confirm message, and a second press straight after
        // deletes nothing. After 0.6 seconds another press removes both files, and the list falls
        // back to NoData.
        Call("Pick_Image.Delete_Photo");
        Assert.Equal("この写真を削除する場合は\n再度ボタンを押して下さい", TextOf("Image_Base_Message"));
        Call("Pick_Image.Delete_Photo");
        Assert.Equal(2, Directory.GetFiles(Data, "*.jpg").Length);
        Engine.Run(0.6f);
        Call("Pick_Image.Delete_Photo");
        Assert.Empty(Directory.GetFiles(Data, "*.jpg"));
        Assert.True(RunUntil(() => Find("NoData") != null, 4));
    }

    [Fact]
    public void ScrollLimitsAndClamps()
    {
        Pairs(4);
        Load("Photo_View");
        // Four pairs give bar sizes of 1/3 in portrait and 0.25 in landscape, compared to four
        // decimal places.
        Assert.Equal(1f / 3, Get<Scrollbar>("Scrollbar").size, 4);
        Assert.Equal(0.25f, Get<Scrollbar>("Scrollbar_Land").size, 4);
        Player.Swipe(540, 1400, 540, 400, 0.3f);
        Engine.Run(0.5f);
        // Swiping past the top leaves ListY clamped at 0. A long swipe the other way stops between
        // 960 and 970, with the scrollbar near 1.
        Assert.Equal(0f, ListY);
        Player.Swipe(540, 100, 540, 1800, 0.3f);
        Engine.Run(2);
        Assert.InRange(ListY, 960f, 970f);
        Assert.True(Get<Scrollbar>("Scrollbar").value > 0.99f);

        // Deleting pairs 2 and 3 leaves two pairs. The portrait scrollbar is then gone, while the
        // landscape one stays active.
        foreach (string f in Directory.GetFiles(Data, "20240305091502*")) File.Delete(f);
        foreach (string f in Directory.GetFiles(Data, "20240305091503*")) File.Delete(f);
        Load("Photo_View");
        Assert.Null(Find("Scrollbar"));
        Assert.True(Get<Scrollbar>("Scrollbar_Land").gameObject.activeSelf);
    }

    [Fact]
    public void PagingStopsAtBothEnds()
    {
        Pairs(5);
        Load("Photo_View");
        // From the start, Prev fails, one Next succeeds and the next fails, then Prev succeeds
        // again. With five pairs, that gives two positions to move between.
        Assert.False((bool)Call("Photo_Read.Set_Prev"));
        Assert.True((bool)Call("Photo_Read.Set_Next"));
        Assert.False((bool)Call("Photo_Read.Set_Next"));
        Assert.True((bool)Call("Photo_Read.Set_Prev"));
    }
}
