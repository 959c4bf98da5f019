/*
 * Registers with Engine one builder for each scene name, and each builder places objects whose
 * components have their public fields filled in as the editor would. Objects made with Prefab, or
 * with Engine.Build alone, stay out of the scene and serve as the prefabs that the scripts
 * instantiate. Title is the only scene that places the GameController, and its Awake keeps that
 * object through later loads, so the other scenes get it from Title. PuzzleScene holds the Board
 * with its prefabs, the controls, and the dialogs that GameController and DialogController look up
 * by type.
 */
using UnityEngine;

/// <summary>
/// Does the engine's part of loading a scene: builds each scene that the game names out of the
/// game's own components, their public fields set as the editor would, with blank textures of a
/// name and a size and silent sounds of a name.
/// </summary>
public static class Scenes
{
    static Texture2D Tex(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    static Vector2 V(float x, float y) { return new Vector2(x, y); }

    /// <summary>
    /// Place runs each component's Awake as the object enters the scene, in the order given, so the
    /// GameController on Title sets Globals.controller before the first frame runs.
    /// </summary>
    static GameObject Place(string name, params Component[] parts) { return Engine.Place(Engine.Build(name, parts)); }

    /// <summary>
    /// A prefab is built but never placed, so it gets no Awake or Update and is not among
    /// Engine.Objects. Its tag is set because in Unity an instance keeps its prefab's tag, and
    /// Piece.All finds pieces only by the tag resetsWithPuzzle.
    /// </summary>
    static GameObject Prefab(string name, string tag, params Component[] parts)
    {
        GameObject go = Engine.Build(name, parts);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// A new dialog each time a scene places one, because a load destroys every object that is not
    /// kept across scenes.
    /// </summary>
    static DlgOKCancel OKCancel()
    {
        return new DlgOKCancel { dlgSkin = new GUISkin(), dlgSize = V(400, 100), dlgMargin = V(10, 10), btnMargin = V(4, 4) };
    }

    public static void Register()
    {
        Engine.AddScene("Title", () =>
        {
            // The AudioSource sits on the same object as the GameController, whose audio plays the
            // music and the clicks; its Awake sets the music volume from PlayerPrefs, 0.7 when
            // none is saved.
            Place("GameController", new GameController { clickSound = Clip("click") }, new AudioSource { clip = Clip("music") });
            Place("Title", new ClickToContinue { timeout = 3 });
        });
        Engine.AddScene("MainMenu", () =>
        {
            Place("Main Menu", new GuiMainMenu { logo = Tex("logo", 256, 128), bigBtnStyle = new GUIStyle(), dlgSize = V(300, 240) });
            Place("Footer", new GuiFooter { menuStyle = new GUIStyle(), marginSize = V(10, 10) });
            Place("Dialog", OKCancel());
        });
        Engine.AddScene("JumpToLevel", () => Place("Pick A Puzzle", new PickAPuzzleScript
        {
            optionsSkin = new GUISkin(), checkboxStyle = new GUIStyle(), puzzleButtonStyle = new GUIStyle(),
            marginSize = V(20, 20), windowWidth = 500, windowMargin = V(20, 30), buttonSize = V(200, 30),
            texSolved = Tex("solved", 16, 16), texUnsolved = Tex("unsolved", 16, 16)
        }));
        Engine.AddScene("Options", () =>
        {
            Place("Options", new GameOptionsScript
            {
                optionsSkin = new GUISkin(), marginSize = V(20, 20), optionAreaSize = V(600, 200), buttonSize = V(200, 30),
                texSoundLow = Tex("sound low", 24, 24), texSoundHigh = Tex("sound high", 24, 24),
                texMusicLow = Tex("music low", 24, 24), texMusicHigh = Tex("music high", 24, 24),
                prefabSndTest = Engine.Build("Sound Test", new AudioSource { clip = Clip("test sound") }),
                prefabMusicTest = Engine.Build("Music Test", new AudioSource { clip = Clip("test music") }),
                labelWidth = 130
            });
            Place("Dialog", OKCancel());
        });
        Engine.AddScene("Credits", () => Place("Credits", new Credits { creditsSkin = new GUISkin(), marginSize = V(20, 20), buttonSize = V(200, 30) }));
        Engine.AddScene("PuzzleScene", BuildPuzzleScene);
        // The scripts that no named scene holds, so that they can be tried too
        Engine.AddScene("Extras", () =>
        {
            Place("Physics Pawn", new PawnPhysics(), new Rigidbody { isKinematic = true });
            Place("Test Moves", new zTestMoves());
            Place("Switch", new JSGlobals(), new JSSwitch());
            Place("Menu Footer", new MainMenuScript { menuStyle = new GUIStyle(), marginSize = V(10, 10) });
        });
    }

    static void BuildPuzzleScene()
    {
        // The board's box spans 0 to 48 on x and z, eight squares of 6 units each, so x = z = 24
        // puts the camera over its centre, 50 units up.
        Place("Main Camera", new Camera()).transform.position = new Vector3(24, 50, 24);

        // The arrows' selector prefab is a flat box of 7 by 7, a little wider than a 6-unit
        // square, on layer 9.
        GameObject selector = Engine.Build("Selector", new BoxCollider { size = new Vector3(7, 0.2f, 7) });
        selector.layer = 9;
        string[] colours = { "Green", "White", "Black" };     // in ArrowType order
        GameObject[] arrows = new GameObject[3];
        // The arrows are tagged resetsWithLevel, not resetsWithPuzzle, so Piece.All never lists
        // them among the pieces.
        for (int i = 0; i < 3; i++)
            arrows[i] = Prefab("Arrow " + colours[i], "resetsWithLevel",
                new Arrow { prefabSelector = selector }, new AudioSource { clip = Clip("turn arrow") });
        // The pawn starts kinematic, so Engine's frame loop leaves it to Pawn's own movement.
        // Pawn.ReachSquare clears isKinematic and sets useGravity when the pawn leaves the board
        // where no goal takes it, and only from then on does gravity pull it down until Pawn
        // destroys it below y = -30.
        GameObject pawn = Prefab("Pawn", "resetsWithPuzzle", new Pawn(), new Rigidbody { isKinematic = true });
        // Every chess prefab carries a bare NPP; its kind, colour and square come later from
        // PlaceOnBoard.
        System.Func<string, GameObject> npp = name => Prefab(name, "resetsWithPuzzle", new NPP());

        // GameController.OnLevelWasLoaded finds this Board by type, makes it Globals.board and
        // calls CreateBoard(8, 8).
        Board board = new Board
        {
            prefabArrow = arrows,
            prefabPawnLauncher = Prefab("Pawn Launcher", "resetsWithPuzzle", new PawnLauncher { prefabPawn = pawn }),
            prefabKey = Prefab("Key", "resetsWithPuzzle", new Key()),
            prefabGoal = Prefab("Goal", "resetsWithPuzzle", new Goal()),
            prefabGoalWhite = Prefab("Goal White", "resetsWithPuzzle", new Goal()),
            prefabGoalBlack = Prefab("Goal Black", "resetsWithPuzzle", new Goal()),
            prefabChecker = Prefab("Checker", "resetsWithPuzzle", new Checker()),
            prefabParticleBurstNPP = Prefab("Particle Burst", "resetsWithPuzzle"),
            prefabKingWhite = npp("King White"), prefabQueenWhite = npp("Queen White"),
            prefabRookWhite = npp("Rook White"), prefabBishopWhite = npp("Bishop White"),
            prefabKingBlack = npp("King Black"), prefabQueenBlack = npp("Queen Black"),
            prefabRookBlack = npp("Rook Black"), prefabBishopBlack = npp("Bishop Black"),
            alertSound = Clip("alert")
        };
        // the layer-8 box that the board's mouse rays hit, over the 8 x 8 squares
        Place("Board", board, new AudioSource { clip = Clip("place arrow") },
            new BoxCollider { center = new Vector3(24, -0.5f, 24), size = new Vector3(48, 1, 48) }).layer = 8;

        Texture2D[] arrowTex = new Texture2D[3], arrowTexDisabled = new Texture2D[3];
        for (int i = 0; i < 3; i++)
        {
            arrowTex[i] = Tex(colours[i].ToLower() + " arrows", 64, 64);
            arrowTexDisabled[i] = Tex(colours[i].ToLower() + " arrows off", 64, 64);
        }
        Place("Game Controls", new GuiGameControls
        {
            widthSpeedSlider = 100, scrnMargin = V(10, 10), xBtnSeparation = 20,
            playBtn = Tex("play", 64, 64), playBtnDisabled = Tex("play off", 64, 64), pauseBtn = Tex("pause", 64, 64),
            restartBtn = Tex("rewind", 64, 64), restartBtnDisabled = Tex("rewind off", 64, 64),
            exitBtn = Tex("exit", 64, 64), exitBtnDisabled = Tex("exit off", 64, 64),
            speedBtnNormal = Tex("speed normal", 32, 32), speedBtnFast = Tex("speed fast", 32, 32),
            pawnSaved = Tex("pawns safe", 40, 40), pawnLost = Tex("pawns lost", 40, 40),
            tlArrow = V(10, 10), arrowMargin = 5, arrowTexture = arrowTex, arrowTextureDisabled = arrowTexDisabled,
            arrowsStyle = new GUIStyle(), arrowsStyleDisabled = new GUIStyle(), shakeOffsetVector = V(8, 0), shakeFactor = 40
        });
        Place("Exit Dialog", new DlgExitPuzzle { dlgSkin = new GUISkin(), dlgSize = V(300, 160), dlgMargin = V(20, 20) });
        Place("Dialog", OKCancel());
        // For a tutorial puzzle, GameController.OnLevelWasLoaded looks this GuiOKDlg up by type;
        // Engine calls OnLevelWasLoaded after the builder has run, so the dialog is already
        // placed.
        Place("Tutorial Dialog", new GuiOKDlg
        {
            dlgSkin = new GUISkin(), dlgSize = V(560, 300), dlgMinSize = V(560, 150), dlgMargin = V(20, 20), btnMargin = V(4, 4)
        });
        Place("guiTitle", new GUIText());
    }
}
