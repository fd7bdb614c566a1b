// The scenes, as the engine would load them from the scene files: each builder creates the
// objects that the scripts reference and sets their inspector fields. Art is a blank placeholder;
// URLs and the mail address are plain example settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its own root "Canvas", creates the scene's objects under it and wires their
/// fields to each other; several objects are shared by two or more scripts, as noted at each one.
/// </summary>
public static class Scenes
{
    /// <summary>The panels and windows the builders name; `show` lists the active ones.</summary>
    public static readonly HashSet<GameObject> Panels = new HashSet<GameObject>();

    public static void Register()
    {
        // The keys must match, case included, the names the scripts load: "title" is lower case
        // while the others are capitalised.
        Engine.Scenes["title"] = Title;
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Capture"] = CaptureScene;
        Engine.Scenes["Photo_View"] = PhotoView;
        Engine.Scenes["Config"] = ConfigScene;
        Engine.Scenes["Config_User_Data"] = UserData;
        Engine.Scenes["Config_Subscription"] = Subscription;
        Engine.Scenes["Config_Help"] = Help;
        Engine.Scenes["Config_Version"] = VersionScene;
        Engine.Scenes["Maintenance"] = MaintenanceScene;
        Engine.Scenes["VersionUp"] = VersionUp;
    }

    // ---- helpers -------------------------------------------------------------------------

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        // Every UI object gets a RectTransform. SetParent with false keeps the object's local
        // position, rotation and scale rather than its world ones. A null parent leaves the object
        // at the root.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own new object, named after it.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        => UI(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Panels start inactive unless asked otherwise. With null text no label child is made;
    /// otherwise the label is a child named name + "_Text". Every panel is recorded in Panels, so
    /// show can list it.
    /// </summary>
    static GameObject Panel(string name, Transform parent, string text, bool active = false)
    {
        GameObject go = UI(name, parent, active);
        go.AddComponent<Image>();
        if (text != null) Label(name + "_Text", go.transform, text);
        Panels.Add(go);
        return go;
    }

    static Image Black(string name, Transform parent)
    {
        var image = Add<Image>(name, parent);
        image.color = Color.black;
        return image;
    }

    /// <summary>
    /// The label is a child named name + "_Label"; a button built with interactable false is listed
    /// by show as not pressable.
    /// </summary>
    static Button Button(string name, Transform parent, string label, bool interactable = true)
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        b.interactable = interactable;
        Label(name + "_Label", b.transform, label);
        return b;
    }

    /// <summary>Sets an inspector field, public or [SerializeField] private.</summary>
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static Transform Canvas() => UI("Canvas", null).transform;

    static Fade AddFade(Transform canvas)
    {
        // The fade image is a sibling on the canvas, not a child of the Fade object, so it is not
        // hidden along with the Fade object.
        var fade = Add<Fade>("Fade", canvas);
        fade.fade = Black("Fade_Image", canvas);
        return fade;
    }

    // ---- scenes --------------------------------------------------------------------------

    static void Title()
    {
        Transform canvas = Canvas();
        Label("Title_Logo", canvas, "タップしてスタート");
        Fade fade = AddFade(canvas);

        // The loading screen's black image starts inactive, and Title receives the same image as
        // Blind, so both scripts drive one image.
        var loading = Add<NowLoading_Title>("NowLoading", canvas);
        loading.Fade = fade;
        loading.fade = Black("NowLoading_Image", canvas);
        loading.fade.gameObject.SetActive(false);
        loading.User_ID = Label("User_ID", canvas);
        loading.Welcome = Panel("Welcome", canvas, "ようこそ！画面をタップしてください");
        loading.NETWORK_ERROR = Panel("NETWORK_ERROR", canvas, "通信エラーが発生しました。\n通信環境をご確認ください");

        var title = Add<Title>("Title", canvas);
        loading.Title = title;
        // Welcome sits on the Welcome panel itself and points back to the same Title as
        // NowLoading_Title does.
        loading.Welcome.AddComponent<Welcome>().Title = title;
        title.fade = fade;
        title.Blind = loading.fade;
        title.DEB_NET = true;
        title.POST_Json_LogIn = Add<POST_Json_LogIn>("POST_Json_LogIn", canvas);
        title.POST_Json_Test = Add<POST_Json_Test>("POST_Json_Test", canvas);
        title.POST_Json_Test2 = Add<POST_Json_Test2>("POST_Json_Test2", canvas);
        // The three POST components share one NowLoading_Title instance.
        title.POST_Json_LogIn.NowLoading = title.POST_Json_Test.NowLoading = title.POST_Json_Test2.NowLoading = loading;

        title.Rot_Test = Add<Rot_test>("Rot_test", canvas);
        title.Rot_Test.Text = Label("Orientation", canvas);
        Add<CheckScreen>("CheckScreen", canvas).Text_Screen = Label("Screen_Size", canvas);
        var memory = Add<memory_check>("memory_check", canvas);
        memory.Text_Used = Label("Memory_Used", canvas);
        memory.Text_UnUsed = Label("Memory_Unused", canvas);
        memory.Text_Total = Label("Memory_Total", canvas);
    }

    static void Menu()
    {
        Transform canvas = Canvas();
        Label("Menu_Buttons", canvas, "撮影する / 写真を見る / 設定");
        var menu = Add<MenuManager>("MenuManager", canvas);
        menu.fade = AddFade(canvas);
        // The storage warning window starts inactive, like every panel.
        menu.Window = Panel("Window", canvas, "ストレージの空き容量が不足しています。\n画面をタップしてください");
        Add<Storage_Check>("Storage_Check", canvas).storage = Label("Storage", canvas);
    }

    /// <summary>
    /// Index i of Names, of Handles and of the handle and wire arrays built in CaptureScene all
    /// refer to the same point, so reordering one means reordering all.
    /// </summary>
    static readonly string[] Names = { "TN", "SN", "TUL", "STO", "TLL", "Vmi", "SB", "TC" };

    /// <summary>Where the scene file places the page-3 handles: frame 0 of Frame_Point_Data.</summary>
    static readonly Vector3[] Handles =
    {
        new Vector3(425.8f, -68f, 0), new Vector3(360.8f, -96.7f, 0), new Vector3(349.1f, -159.6f, 0), new Vector3(304f, -169.1f, 0),
        new Vector3(325f, -200.1f, 0), new Vector3(306.2f, -210f, 0), new Vector3(280.1f, -236f, 0), new Vector3(256.8f, -307.3f, 0),
    };

    static void CaptureScene()
    {
        Transform canvas = Canvas();
        // The background's rt is its own RectTransform and canvas is the scene's root
        // RectTransform.
        var blur = Add<bg_blur>("Background", canvas);
        blur.gameObject.AddComponent<Image>();
        blur.rt = blur.GetComponent<RectTransform>();
        blur.canvas = canvas.GetComponent<RectTransform>();

        var capture = Add<Capture>("Capture", canvas);
        capture.fade = AddFade(canvas);
        capture.Guide_text = Label("Guide_text", canvas, "撮影");
        capture.Guide_mes = Label("Guide_mes", canvas, "横顔を枠に合わせて撮影してください");
        // This View_Swipe sits on the Capture object and is the same instance handed to
        // Wire_Frame_Changer.
        var swipe = capture.gameObject.AddComponent<View_Swipe>();

        var textData = Add<TextData>("TextData", canvas);
        textData.top = new[] { "撮影", "確認", "フレーム選択", "ポイント調整", "3D調整", "保存" };
        // The initial Guide_text and Guide_mes match the first entries of top and mes, so the
        // opening screen shows what entry 0 would set.
        textData.mes = new[]
        {
            "横顔を枠に合わせて撮影してください", "この写真でよろしいですか？", "顔に近いフレームを選んでください",
            "8つのポイントを合わせてください", "TUL・TLLの位置とSN・SBの角度を調整してください", "保存してメニューに戻ります",
        };
        capture.textData = textData;

        string[] buttons = { "撮影する", "撮り直す / 次へ", "戻る / 次へ", "戻る / 次へ", "戻る / 次へ / モード切替 / リセット", "戻る / 保存 / 保存せずに戻る" };
        var pages = new UIPage[6];
        // Only Page_1 starts active with alpha 1; pages 2 to 6 start inactive with alpha 0.
        // Page_Num counts from 1. The lists are empty arrays, except texts, which holds the page's
        // button label; page 3's Buttons is replaced below.
        for (int i = 0; i < 6; i++)
        {
            pages[i] = Add<UIPage>("Page_" + (i + 1), canvas, i == 0);
            pages[i].Page_Num = i + 1;
            pages[i].capture = capture;
            pages[i].alpha = i == 0 ? 1 : 0;
            pages[i].objects = new GameObject[0];
            pages[i].objects_alpha = new GameObject[0];
            pages[i].texts = new[] { Label("Page_" + (i + 1) + "_Buttons", pages[i].transform, buttons[i]) };
            pages[i].color_texts = new Text[0];
            pages[i].Buttons = new Image[0];
            Panels.Add(pages[i].gameObject);
        }
        (capture.Page_1, capture.Page_2, capture.Page_3, capture.Page_4, capture.Page_5, capture.Page_6) = (pages[0], pages[1], pages[2], pages[3], pages[4], pages[5]);

        // Page 1: the camera preview.
        capture.Camera_View = UI("Camera_View", canvas);
        // capture.CameraImage and Phone_Camera.View are the same RawImage.
        var view = capture.Camera_View.AddComponent<RawImage>();
        capture.CameraImage = view;
        var phone = Add<Phone_Camera>("Phone_Camera", canvas);
        phone.capture = capture;
        phone.View = view;
        capture.Phone_Camera = phone;

        // Page 3: the frame buttons in a scrolling row, and the eight handles of the chosen frame.
        Transform p3 = pages[2].transform;
        var row = UI("Frame_Buttons", p3);
        // Six buttons, Frame_1 to Frame_6, are made, and their Images replace page 3's empty
        // Buttons array.
        pages[2].Buttons = Enumerable.Range(0, 6).Select(i => Button("Frame_" + (i + 1), row.transform, "フレーム" + (i + 1)).GetComponent<Image>()).ToArray();
        var slider = Add<Slider>("Frame_Slider", p3);
        // Button_Base and Wire_Frame_Changer share the row object. Both patern_num values are 6 to
        // match the six buttons, so all three must change together.
        var buttonBase = row.AddComponent<Button_Base>();
        buttonBase.slider = slider;
        buttonBase.patern_num = 6;
        buttonBase.rt = row.GetComponent<RectTransform>();
        capture.Button_Base = buttonBase;
        var changer = row.AddComponent<Wire_Frame_Changer>();
        changer.patern_num = 6;
        changer.view_Swipe = swipe;
        // changer.Button_Base is the row's RectTransform, the same one given to buttonBase.rt.
        changer.Button_Base = row.GetComponent<RectTransform>();

        var guide = UI("Frame_Guide", p3);
        var handles = new RectTransform[8];
        for (int i = 0; i < 8; i++)
        {
            // Handles are named after Names, such as Handle_TN, and set to the local position from
            // Handles at the same index.
            handles[i] = Add<Image>("Handle_" + Names[i], guide.transform).GetComponent<RectTransform>();
            handles[i].localPosition = Handles[i];
        }
        var framePoints = Add<Frame_Point_Data>("Frame_Point_Data", canvas);
        // Frame_Point_Data sits on the canvas but is linked to page 3 and to the eight handles in
        // Names order.
        framePoints.UIPage = pages[2];
        framePoints.rectTransforms = handles;

        var line = Add<Line_Render>("Line_Render", canvas);
        line.beam = Engine.Prefab(new GameObject("Beam", typeof(LineRenderer)));
        // The line's bit objects are the same eight handle objects that Frame_Point_Data holds.
        line.bit = handles.Select(h => h.gameObject).ToArray();

        // Page 4: the eight landmark handles that the user places.
        Transform p4 = pages[3].transform;
        var wires = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Each page-4 wire carries an Image and a Drug_2D, and sits under page 4, so it is
            // hidden while that page is inactive.
            wires[i] = UI("Wire_Frame_" + Names[i], p4);
            wires[i].AddComponent<Image>();
            wires[i].AddComponent<Drug_2D>();
        }
        // Only the first wire, TN, is coloured green; the opening Point_Name below is also "TN".
        wires[0].GetComponent<Image>().color = new Color(0, 1, 0, 1);
        capture.Wire_Frames = wires;
        var useFrame = Add<Use_Frame_Data>("Use_Frame_Data", canvas);
        useFrame.Frame_Point_Data = framePoints;
        // Use_Frame_Data gets the wires' RectTransforms in the same order as the page-3 handles it
        // reads through Frame_Point_Data.
        useFrame.rectTransforms = wires.Select(w => w.GetComponent<RectTransform>()).ToArray();
        capture.Use_Frame_Data = useFrame;
        var mover = Add<Point_Mover>("Point_Mover", p4);
        // images and drug_2Ds are built from the same wires array, so index i in both is the same
        // point.
        mover.images = wires.Select(w => w.GetComponent<Image>()).ToArray();
        mover.drug_2Ds = wires.Select(w => w.GetComponent<Drug_2D>()).ToArray();
        mover.Point_Name = Label("Point_Name", p4, "TN");
        mover.Mode = Label("Point_Mode", p4, "移動");

        // Page 5: the 3D mesh with its handles and readouts.
        Transform p5 = pages[4].transform;
        // Target_Mesh is a root object outside the canvas and starts inactive, which also hides
        // both mesh makers parented under it. Bit_Base is a separate root and stays active.
        capture.Target_Mesh = new GameObject("Target_Mesh");
        capture.Target_Mesh.SetActive(false);
        capture.Bit_Base = new GameObject("Bit_Base");
        var maker = new GameObject("Mesh_Maker", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<Mesh_Maker>();
        maker.transform.SetParent(capture.Target_Mesh.transform, false);
        // Each handle prefab carries a MeshRenderer, Move_Vertex and Drug_3D.
        maker.bit = Engine.Prefab(new GameObject("Bit", typeof(MeshRenderer), typeof(Move_Vertex), typeof(Drug_3D)));
        maker.bit_base = capture.Bit_Base;
        maker.mat = new Material(Shader.Find("Standard")) { name = "Face" };
        maker.mat_b = new Material(Shader.Find("Standard")) { name = "Handle_Blue" };
        maker.mat_o = new Material(Shader.Find("Standard")) { name = "Handle_Orange" };
        maker.mode_tex = Label("Mode", p5, "平行移動");
        maker.point1 = Label("Point1", p5, "TUL");
        maker.point2 = Label("Point2", p5, "TLL");
        capture.Mesh_Maker = maker;
        var makerBase = new GameObject("Mesh_Maker_Base", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<Mesh_Maker_Base>();
        makerBase.transform.SetParent(capture.Target_Mesh.transform, false);
        makerBase.mat = new Material(Shader.Find("Standard")) { name = "Face_Base" };
        capture.Mesh_Maker_Base = makerBase;
        // Mesh_Maker and Point_Mover_3D point at each other, and Capture holds both.
        var mover3D = Add<Point_Mover_3D>("Point_Mover_3D", canvas);
        mover3D.maker = maker;
        mover3D.move_data_value1 = Label("Value1", p5);
        mover3D.move_data_value2 = Label("Value2", p5);
        mover3D.red = new Material(Shader.Find("Standard")) { name = "Red" };
        mover3D.green = new Material(Shader.Find("Standard")) { name = "Green" };
        maker.Point_Mover_3D = mover3D;
        capture.Point_Mover_3D = mover3D;

        // Cameras: the main one and the one that takes the saved picture, each kept at 9:16.
        capture.MainCamera = Camera("MainCamera", true);
        // The photo camera starts disabled; only the main camera renders at the start.
        capture.PhotoCamera = Camera("PhotoCamera", false);
        capture.AspectKeeper_main = capture.MainCamera.GetComponent<AspectKeeper>();
        // AspectKeeper_main belongs to the main camera and AspectKeeper to the photo camera.
        capture.AspectKeeper = capture.PhotoCamera.GetComponent<AspectKeeper>();
        // Only the main camera is tagged, so lookups by the MainCamera tag find it and never the
        // photo camera.
        capture.MainCamera.gameObject.tag = "MainCamera";
        // 1080 by 1920 is the same 9:16 shape the AspectKeepers hold; the 24 is the depth-buffer
        // bit count.
        capture.rt = new RenderTexture(1080, 1920, 24);
        capture.Photo_mat = new Material(Shader.Find("Unlit/Texture")) { name = "Photo" };
        capture.test_mat = new Material(Shader.Find("Unlit/Texture")) { name = "Test" };
    }

    static Camera Camera(string name, bool enabled)
    {
        var cam = new GameObject(name, typeof(Camera)).GetComponent<Camera>();
        cam.enabled = enabled;
        var keeper = cam.gameObject.AddComponent<AspectKeeper>();
        // Set reaches fields by name through reflection, private ones included. A name that
        // matches no field makes GetField return null, and SetValue then throws
        // NullReferenceException.
        Set(keeper, "targetCamera", cam);
        Set(keeper, "aspect", new Vector2(9, 16));
        return cam;
    }

    static void PhotoView()
    {
        Transform canvas = Canvas();
        var manager = Add<ViewManager>("ViewManager", canvas);
        manager.fade = AddFade(canvas);
        var swipe = Add<View_Swipe>("View_Swipe", canvas);
        var input = Add<Input_Check>("Input_Check", canvas);
        var read = Add<Photo_Read>("Photo_Read", canvas);

        // The portrait set starts active and the landscape set inactive, so the portrait layout
        // and its guide text show first.
        manager.PortSet = Panel("PortSet", canvas, null, true);
        manager.LandSet = Panel("LandSet", canvas, null);
        Transform port = manager.PortSet.transform, land = manager.LandSet.transform;
        manager.Guide_text = Label("Guide_text", canvas, "上下にスワイプして写真を選んでください").gameObject;
        manager.Guide_text_Land = Label("Guide_text_Land", canvas, "左右にスワイプして写真を選んでください").gameObject;
        manager.Guide_text_Land.SetActive(false);

        var photoBase = UI("Photo_Base", port);
        var photoBaseLand = UI("Photo_Base_Land", land);
        var bar = Add<Scrollbar>("Scrollbar", port);
        var barLand = Add<Scrollbar>("Scrollbar_Land", land);
        manager.Photo_Base = photoBase;
        manager.scrool = bar.gameObject;
        manager.Button_Land = Button("Button_Land", port, "横向き表示").gameObject;
        manager.CloseBuuton = Button("CloseButton", port, "閉じる").gameObject;
        manager.DELETE = Button("DELETE", port, "削除").gameObject;
        manager.Guide_Buck_View = UI("Guide_Buck_View", port);
        manager.Guide_text_View = Label("Guide_text_View", port, "写真を確認できます").gameObject;
        // The close and delete buttons and the viewing guide start hidden.
        foreach (GameObject g in new[] { manager.CloseBuuton, manager.DELETE, manager.Guide_Buck_View, manager.Guide_text_View }) g.SetActive(false);

        // Both pick panels start inactive, being panels; the manager's Pick_Image is the portrait
        // one.
        GameObject imageBase = PickPanel("Image_Base", port, manager);
        GameObject landImageBase = PickPanel("LandImage_Base", land, manager);
        manager.Image_Base = imageBase;
        manager.Pick_Image = imageBase.GetComponent<Pick_Image>();
        manager.landImage = landImageBase;
        manager.Input_Check = input;
        // Two arrows, named Arrow_0 and Arrow_-1200 after their move_pos, sit on the portrait set
        // and share one Input_Check.
        foreach (int pos in new[] { 0, -1200 })
        {
            var a = Add<arrow>("Arrow_" + pos, port);
            a.move_pos = pos;
            a.Input_Check = input;
        }

        input.Photo_Read = read;
        input.Photo_Base = photoBase.GetComponent<RectTransform>();
        input.Photo_Base_Land = photoBaseLand.GetComponent<RectTransform>();
        input.Image_Base = imageBase.GetComponent<RectTransform>();
        input.view_Swipe = swipe;
        input.bar = bar;
        input.bar_Land = barLand;

        // The list entry: a date and the before and after images.
        GameObject block = Engine.Prefab(UI("Block", null));
        var viewBlock = block.AddComponent<View_Block>();
        viewBlock.Date = Label("Date", block.transform);
        viewBlock.Befor = PhotoSlot("Befor", block.transform);
        viewBlock.After = PhotoSlot("After", block.transform);
        block.AddComponent<View_Click>().View_Block = viewBlock;

        read.Block = block;
        read.canvas = photoBase;
        read.canvas_Land = photoBaseLand;
        read.Image_Base = imageBase;
        read.LandImage_Base = landImageBase;
        read.Button_Land = manager.Button_Land;
        // The empty-list message is a panel under the portrait set, so it starts inactive.
        read.NoData = Panel("NoData", port, "保存された写真はありません");
        read.viewManager = manager;
        read.Input_Check = input;
    }

    static Photo_View PhotoSlot(string name, Transform parent)
    {
        // Each photo slot carries its Photo_View and its RawImage on the same object.
        var slot = Add<Photo_View>(name, parent);
        slot.Image = slot.gameObject.AddComponent<RawImage>();
        return slot;
    }

    static GameObject PickPanel(string name, Transform parent, ViewManager manager)
    {
        // The pick panel has no label text; its slots and message label are named with the panel's
        // name as prefix.
        GameObject panel = Panel(name, parent, null);
        var pick = panel.AddComponent<Pick_Image>();
        pick.Befor = PhotoSlot(name + "_Befor", panel.transform);
        pick.After = PhotoSlot(name + "_After", panel.transform);
        pick.manager = manager;
        pick.messege_Del = Label(name + "_Message", panel.transform);
        return panel;
    }

    static void ConfigScene()
    {
        Transform canvas = Canvas();
        Label("Config_Buttons", canvas, "ユーザー情報 / サブスクリプション / ヘルプ / バージョン情報 / お問い合わせ / ホームページ / 戻る");
        Add<Config>("Config", canvas).fade = AddFade(canvas);
        var mail = Add<MailOpen>("MailOpen", canvas);
        // SEND_ADRESS is set through Set, so it can be a private field.
        Set(mail, "SEND_ADRESS", "support@example.com");
        mail.texteTitle = "お問い合わせ";
        mail.textTop = "お問い合わせ内容をご記入ください。";
        mail.textCaution = "以下の情報は削除しないでください。";
        mail.ID = Label("Device_ID", canvas);
        // WebOpen's url is likewise set by field name through Set.
        Set(Add<WebOpen>("WebOpen", canvas), "url", "https://www.example.com/");
    }

    static void UserData()
    {
        Transform canvas = Canvas();
        var data = Add<Config_User_Data>("Config_User_Data", canvas);
        data.User_ID = Label("User_ID", canvas);
        data.Version = Label("Version", canvas);
        data.Network_Error = Panel("Network_Error", canvas, "通信エラーが発生しました。\n画面をタップするとタイトルに戻ります");
        data.POST_Json_User_Data = Add<POST_Json_User_Data>("POST_Json_User_Data", canvas);
        // Config_User_Data and its POST component point at each other.
        data.POST_Json_User_Data.Config_User_Data = data;
        data.Scene_Close = Add<Scene_Close>("Scene_Close", canvas);
        // The Scene_Close in this scene, and the ones in Help and VersionScene, each get their own
        // scene's key from Register as Target_name.
        data.Scene_Close.Target_name = "Config_User_Data";
    }

    static void Subscription()
    {
        Transform canvas = Canvas();
        Label("Subscription_Title", canvas, "サブスクリプション");
        var sub = Add<Config_Subscription>("Config_Subscription", canvas);
        sub.POST_Json_SUBSC = Add<POST_Json_SUBSC>("POST_Json_SUBSC", canvas);
        sub.POST_Json_SUBSC_START = Add<POST_Json_SUBSC_START>("POST_Json_SUBSC_START", canvas);
        sub.POST_Json_SUBSC_END = Add<POST_Json_SUBSC_END>("POST_Json_SUBSC_END", canvas);
        // All three POST components point back to the one Config_Subscription.
        sub.POST_Json_SUBSC.Config_Subscription = sub.POST_Json_SUBSC_START.Config_Subscription = sub.POST_Json_SUBSC_END.Config_Subscription = sub;
        // Purchase and cancel start non-interactable, so show lists them as not pressable.
        sub.purchase = Button("purchase", canvas, "購入する", false);
        sub.cancel = Button("cancel", canvas, "解約する", false);
        sub.Network_Error = Panel("Network_Error", canvas, "通信エラーが発生しました");
        sub.Window_purchase = Panel("Window_purchase", canvas, "サブスクリプションを開始しますか？");
        sub.Window_cancel = Panel("Window_cancel", canvas, "サブスクリプションを解約しますか？");
        sub.Wall = Panel("Wall", canvas, "通信中…");
    }

    static void Help()
    {
        Transform canvas = Canvas();
        var web = Add<WebView>("WebView", canvas);
        web.webViewObject = web.gameObject.AddComponent<WebViewObject>();
        web.url = "https://www.example.com/help/";
        Add<Scene_Close>("Scene_Close", canvas).Target_name = "Config_Help";
    }

    static void VersionScene()
    {
        Transform canvas = Canvas();
        Add<User_Version>("User_Version", canvas).Version = Label("Version", canvas);
        Add<Scene_Close>("Scene_Close", canvas).Target_name = "Config_Version";
    }

    static void MaintenanceScene()
    {
        Transform canvas = Canvas();
        Label("Maintenance_Message", canvas, "ただいまメンテナンス中です");
        // MaintenanceManager is a root object, not under the canvas like the managers in the other
        // scenes; Time1 and Time2 start empty.
        var maintenance = new GameObject("MaintenanceManager").AddComponent<Maintenance>();
        maintenance.fade = AddFade(canvas);
        maintenance.Time1 = Label("Time1", canvas);
        maintenance.Time2 = Label("Time2", canvas);
    }

    static void VersionUp()
    {
        Transform canvas = Canvas();
        Label("VersionUp_Message", canvas, "新しいバージョンがあります。ストアから更新してください");
        var store = Add<StoreOpen>("StoreOpen", canvas);
        // The two store links are set by field name through Set, so they can be private fields.
        Set(store, "url_android", "https://play.example.com/store/apps/details?id=com.example.capture");
        Set(store, "url_iOS", "https://apps.example.com/app/id000000000");
    }
}
