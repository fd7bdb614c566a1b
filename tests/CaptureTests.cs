/*
 * Drives the Capture scene through its six pages with the Harness helpers. Each test loads the
 * scene, calls named methods on its behaviours and lets the engine run frames so that page fades
 * can end. It then checks positions, colours, texts, mesh data and the files left in the data
 * folder. ToPage replays the page steps in order, so each test starts from a page reached the
 * normal way. GAME_CAMERA_IMAGE and GAME_SCREEN set the camera picture and the screen size that
 * the scene sees.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CaptureTests : Harness
{
    /// <summary>
    /// Steps[i] leaves page i+1 for page i+2, so ToPage(4) runs the first three of them, in this
    /// order.
    /// </summary>
    static readonly string[] Steps = { "Phone_Camera.ToCheck", "Capture.SetP2toP3", "Capture.SetP3toP4", "Capture.SetP4toP5", "Capture.SetP5toP6" };

    static void ToPage(int page)
    {
        Load("Capture");
        // Each step is followed by 1.1 seconds of frames so that its fade ends before the next
        // call, which would otherwise be ignored (see PageChangesWaitForTheFadesToEnd); ToPage(1)
        // only loads the scene.
        for (int i = 0; i < page - 1; i++)
        {
            Call(Steps[i]);
            Engine.Run(1.1f);
        }
    }

    static Vector3 Local(string name) => Get<RectTransform>(name).localPosition;

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f)
    {
        // Only x and y are compared; z is ignored.
        Assert.True(Math.Abs(expected.x - actual.x) < tolerance && Math.Abs(expected.y - actual.y) < tolerance, $"expected {expected}, got {actual}");
    }

    static Vector3[] Vertices => Get<MeshFilter>("Mesh_Maker").sharedMesh.vertices;

    [Fact]
    public void TakingAPhotoWritesItAndGoingBackDeletesIt()
    {
        string camera = Path.Combine(Path.GetTempPath(), "camera-" + Guid.NewGuid().ToString("N") + ".jpg");
        File.WriteAllBytes(camera, new Texture2D(320, 240).EncodeToJPG());
        Environment.SetEnvironmentVariable("GAME_CAMERA_IMAGE", camera);
        ToPage(2);
        // By page 2 the scene has already saved its photo, so from here on only the saved copy and
        // the texture on Camera_View are checked.
        File.Delete(camera);
        string photo = Assert.Single(Directory.GetFiles(Data, "*_A.jpg"));
        // The photo's name is fourteen digits followed by _A.jpg.
        Assert.Matches(@"^\d{14}_A\.jpg$", Path.GetFileName(photo));
        var saved = new Texture2D(2, 2);
        saved.LoadImage(File.ReadAllBytes(photo));
        Assert.Equal((320, 240), (saved.width, saved.height));
        Assert.NotNull(Find("Page_2"));
        Assert.Equal(320, Get<RawImage>("Camera_View").texture.width);

        // Going back from the check page deletes the saved photo and puts the live camera texture
        // back on the view.
        Call("Phone_Camera.CameraRestart");
        Assert.Empty(Directory.GetFiles(Data, "*_A.jpg"));
        Assert.IsType<WebCamTexture>(Get<RawImage>("Camera_View").texture);
    }

    [Fact]
    public void ChoosingAFrameMovesTheHandlesAndColoursItsButton()
    {
        ToPage(3);
        Call("Frame_Point_Data.SetFrame", "2");
        Near(new Vector3(410f, 3.4f, 0), Local("Handle_TN"));
        Near(new Vector3(324f, -323f, 0), Local("Handle_TC"));
        for (int i = 0; i < 6; i++)
            Assert.Equal(i == 2 ? 1f : 0.5f, Get<Image>("Frame_" + (i + 1)).color.r);

        // A 400-pixel leftward swipe scrolls the frame row left, so it ends somewhere between −450
        // and −100.
        Player.Swipe(900, 800, 500, 800, 0.3f);
        Engine.Run(0.5f);
        Assert.InRange(Local("Frame_Buttons").x, -450f, -100f);
    }

    [Fact]
    public void LandmarksStartAtTheFrameAndMove()
    {
        ToPage(3);
        Call("Frame_Point_Data.SetFrame", "2");
        Call("Capture.SetP3toP4");
        Near(new Vector3(410f, 3.4f, 0), Local("Wire_Frame_TN"));
        Near(new Vector3(350f, -216f, 0), Local("Wire_Frame_Vmi"));

        Call("Point_Mover.To_Up");
        // One press raises the point by 5, so 3.4 becomes 8.4.
        Near(new Vector3(410f, 8.4f, 0), Local("Wire_Frame_TN"));
        // 140 more presses would reach 708.4, but the point stops at 670, the same upper limit
        // seen for Drug_2D handles in HandlesStopAtTheirLimits.
        for (int i = 0; i < 140; i++) Call("Point_Mover.To_Up");
        Assert.Equal(670f, Local("Wire_Frame_TN").y);
        // Holding the button down for 1.5 seconds repeats the downward move, so the point ends
        // within a range rather than at an exact value.
        Call("Point_Mover.Down_D");
        Engine.Run(1.5f);
        Call("Point_Mover.Up_D");
        Assert.InRange(Local("Wire_Frame_TN").y, 630f, 665f);

        Call("Point_Mover.Prev");
        Assert.Equal("TC", TextOf("Point_Name"));
        // The selected point is drawn with red 0 and the other points with red 1.
        Assert.Equal(0f, Get<Image>("Wire_Frame_TC").color.r);
        Assert.Equal(1f, Get<Image>("Wire_Frame_TN").color.r);
        Call("Point_Mover.Next");
        Assert.Equal("TN", TextOf("Point_Name"));

        Call("Drug_2D#1.OnBeginDrag", "100", "100");
        Call("Drug_2D#1.OnDrag", "150", "80");
        Near(new Vector3(415f, -74.5f, 0), Local("Wire_Frame_SN"));
    }

    [Fact]
    public void TheMeshIsBuiltFromThePointsAndAdjusted()
    {
        ToPage(5);
        Vector3[] built = Vertices;
        Assert.Equal(40, built.Length);
        // Vertex 11 is the TLL pin, frame 0's point (325, -200.1) through Mesh_Maker's scale.
        Near(new Vector3(325f / 540 * 3.24f, -200.1f / 620 * 3.7f + 1, 0), built[11], 0.0001f);
        Assert.Equal(1280, Get<MeshRenderer>("Mesh_Maker").material.GetTexture("_MainTex").width);
        // The base quad shows the photo mirrored left to right: vertex 1 is its top-left corner.
        Assert.Equal(new Vector2(1, 1), Get<MeshFilter>("Mesh_Maker_Base").sharedMesh.uv[1]);

        Call("Point_Mover_3D.Move_Right_1");
        // One press moves vertex 11 by 0.0125 mesh units.
        Assert.Equal(built[11].x + 0.0125f, Vertices[11].x, 4);
        // One press reads 0.125 px, which .NET rounds half to even ("0.12") where Unity's runtime shows "0.13".
        Call("Point_Mover_3D.Move_Right_1");
        Assert.Equal("TLL：0.25L(px)", TextOf("Value2"));

        Call("Mesh_Maker.Mode_Change");
        Assert.Equal("回転移動", TextOf("Mode"));
        Call("Point_Mover_3D.Move_Right_1");
        Assert.Equal("SB：1°B", TextOf("Value2"));
        // One step right gives 1°, and 35 steps left would give 34° the other way, but the readout
        // stops at 30°.
        for (int i = 0; i < 35; i++) Call("Point_Mover_3D.Move_Left_1");
        Assert.Equal("SB：30°L", TextOf("Value2"));

        Call("Mesh_Maker.Position_Reset");
        Assert.Equal(built, Vertices);

        Call("Mesh_Maker.Mode_Change");
        Assert.Equal("確認中", TextOf("Mode"));
        // In the 確認中 mode the move buttons leave the mesh unchanged.
        Call("Point_Mover_3D.Move_Right_2");
        Assert.Equal(built, Vertices);
    }

    [Fact]
    public void SavingWritesTheBandAndBackMenuWritesNone()
    {
        ToPage(6);
        Call("Capture.GoMenu");
        string a = Assert.Single(Directory.GetFiles(Data, "*_A.jpg"));
        string b = a.Replace("_A.jpg", "_B.jpg");
        var saved = new Texture2D(2, 2);
        saved.LoadImage(File.ReadAllBytes(b));
        Assert.Equal((1080, 1240), (saved.width, saved.height));
        Assert.True(RunUntil(() => Scene == "Menu", 3));

        // The files are removed so that the check after BackMenu starts with none.
        File.Delete(a);
        File.Delete(b);
        ToPage(2);
        Call("Capture.BackMenu");
        Assert.True(RunUntil(() => Scene == "Menu", 3));
        Assert.Empty(Directory.GetFiles(Data, "*_B.jpg"));
    }

    [Fact]
    public void Readouts()
    {
        Environment.SetEnvironmentVariable("GAME_SCREEN", "1440x1920");
        Load("title", 0.1f);
        Assert.Equal("w:1440h:1920", TextOf("Screen_Size"));
        Assert.Equal("Portrait", TextOf("Orientation"));
        Assert.EndsWith(" MB", TextOf("Memory_Used"));

        Load("Capture", 0.1f);
        Rect rect = Get<Camera>("MainCamera").rect;
        // 0.75 is 1080/1440 and 0.125 is half of the remaining 0.25, so the camera viewport is
        // centred on the wider screen.
        Assert.Equal(0.125f, rect.x, 4);
        Assert.Equal(0.75f, rect.width, 4);
        Assert.Equal(new Vector2(1440, 1920), Get<RectTransform>("Background").sizeDelta);
        LineRenderer line = Engine.Objects.Select(g => g.GetComponent<LineRenderer>()).Single(l => l != null);
        Assert.Equal(8, line.positionCount);
        // Point 6 of the line sits exactly on the SB handle's world position.
        Assert.Equal(Get<RectTransform>("Handle_SB").position, line.GetPosition(6));
    }

    [Fact]
    public void PageChangesWaitForTheFadesToEnd()
    {
        ToPage(1);
        // A page that comes in with alpha already at its default 1 ends its fade at once.
        Get<UIPage>("Page_2").alpha = 1;
        Call("Phone_Camera.ToCheck");
        Assert.False((bool)Call("Capture.SetP2toP1"));
        // This call is sent while Page_2 is still fading in, so it is ignored: after the run there
        // is no Page_3.
        Call("Capture.SetP2toP3");
        Engine.Run(1.1f);
        Assert.Null(Find("Page_1"));
        Assert.Null(Find("Page_3"));
        Assert.Equal(1f, Get<UIPage>("Page_2").alpha);
        Call("Capture.SetP2toP3");
        Assert.NotNull(Find("Page_3"));
    }

    [Fact]
    public void FrameSliderMovesTheRowAndShowsOnlyOnPage3()
    {
        ToPage(3);
        var slider = Get<Slider>("Frame_Slider");
        slider.value = 1;
        Engine.Frame();
        // A slider value of 1 puts the row at −450 and a value of 0 puts it at 0; one frame is
        // enough for the row to follow.
        Assert.Equal(-450f, Local("Frame_Buttons").x);
        slider.value = 0;
        Engine.Frame();
        Assert.Equal(0f, Local("Frame_Buttons").x);
        Call("Capture.SetP3toP4");
        Assert.False(slider.gameObject.activeSelf);

        var small = new GameObject("Row", typeof(RectTransform)).AddComponent<Button_Base>();
        small.slider = new GameObject("Slider").AddComponent<Slider>();
        small.rt = small.GetComponent<RectTransform>();
        small.patern_num = 4;
        Engine.Frame();
        // With patern_num 4, asking to show the slider still leaves it hidden.
        small.ViewSlider(true);
        Assert.False(small.slider.gameObject.activeSelf);
    }

    [Fact]
    public void ReturningToPage5RebuildsTheSameMesh()
    {
        ToPage(5);
        // 168 indices make 56 triangles.
        Assert.Equal(168, Get<MeshFilter>("Mesh_Maker").sharedMesh.triangles.Length);
        // Going back to page 3 and forward again must give the same triangle and vertex counts.
        foreach (string step in new[] { "Capture.SetP5toP3", "Capture.SetP3toP4", "Capture.SetP4toP5" })
        {
            Call(step);
            Engine.Run(1.1f);
        }
        Assert.Equal(168, Get<MeshFilter>("Mesh_Maker").sharedMesh.triangles.Length);
        Assert.Equal(40, Vertices.Length);
    }

    [Fact]
    public void HandlesStopAtTheirLimits()
    {
        var handle = new GameObject("Handle", typeof(RectTransform)).AddComponent<Drug_2D>();
        // Drug_2D keeps x within ±540 and y within −530 to 670, whether it is moved by MOVE_X and
        // MOVE_Y or by a drag.
        handle.MOVE_X(600);
        Assert.Equal(540f, handle.transform.localPosition.x);
        handle.MOVE_X(-2000);
        Assert.Equal(-540f, handle.transform.localPosition.x);
        handle.MOVE_Y(1000);
        Assert.Equal(670f, handle.transform.localPosition.y);
        handle.MOVE_Y(-2000);
        Assert.Equal(-530f, handle.transform.localPosition.y);
        Call("Drug_2D.OnBeginDrag", "0", "0");
        Call("Drug_2D.OnDrag", "5000", "5000");
        Assert.Equal(new Vector3(540, 670, 0), handle.transform.localPosition);

        var bit = new GameObject("Bit").AddComponent<Drug_3D>();
        // MOVE_X tells whether the step was taken: from 0, only 50 steps of 0.0125 fit before the
        // limit at 0.625, and from there 100 steps left reach −0.625, where it stops again.
        Assert.Equal(50, Enumerable.Range(0, 55).Count(_ => bit.MOVE_X(0.0125f)));
        Assert.Equal(100, Enumerable.Range(0, 105).Count(_ => bit.MOVE_X(-0.0125f)));
        Assert.Equal(-50 * 0.0125f, bit.transform.localPosition.x, 4);
    }
}
