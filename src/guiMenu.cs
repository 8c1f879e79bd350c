[System.Serializable]
public partial class guiMenu : UnityEngine.MonoBehaviour {
  private bool testLandscape;
  private bool testDesktop;
  private bool screenshotMode;
  private string savedScreenshotPath;
  private UnityEngine.WWW www;
  public UnityEngine.Rect placementRect;
  /// <summary>
  /// Group rectangle that drawHomeScreen and drawMediaScreen open with GUI.BeginGroup, so every
  /// rectangle they compute is relative to its top-left corner.
  /// </summary>
  public UnityEngine.Rect insidePlacementRect;
  /// <summary>
  /// Multiplier applied to the positions of the home and media screen controls, which are laid out
  /// on a 1024-wide, 768-high base grid; at 1.0 a control keeps its base coordinates.
  /// </summary>
  public float scaleMod;
  private bool marketingOpen;
  public string currentMovieName;
  private bool manuallyPaused;
  private bool isStillOnSearch;
  private UnityEngine.Texture2D[] thumbArray;
  private UnityEngine.Vector2 touchPos;
  private bool inGalleryMovie;
  private bool inGalleryImage;
  private bool keepTrackOfMovieTime;
  private float moviePlayTime;
  public bool endOfScene;
  /// <summary>
  /// Bar and navigation sizes in pixels; the constructor gives base values and Awake replaces them
  /// with the base value times guiModifier().
  /// </summary>
  public int bottomBarHeight;
  public int topBarHeight;
  private int breadcrumbHeight;
  private int breadcrumbRows;
  private int navTop;
  private int navBottom;
  private int navRight;
  private int lastHeight;
  private int lastWidth;
  private bool lastQuickviewsFlag;
  public float quickviewsScale;
  public bool genderChanged;
  public bool inTabSwitch;
  private bool showSearchAZIndex;
  private UnityEngine.Rect AZIndexRect;
  private UnityEngine.Vector2 searchScrollPosition;
  private UnityEngine.Rect definitionRect;
  private UnityEngine.Rect toolsRect;
  private UnityEngine.Rect menuRect;
  private UnityEngine.Rect quickviewsRect;
  private UnityEngine.Rect popupRect;
  private UnityEngine.Rect helpRect;
  private UnityEngine.Rect marketingRect;
  private UnityEngine.Rect drawRect;
  private UnityEngine.Rect screenshotRect;
  private UnityEngine.Rect quizRect;
  private UnityEngine.Rect searchTypeRect;
  private int popupWidth;
  private int popupHeight;
  private bool popupBool;
  private string popupStyle;
  private bool contentLoaded;
  private int arrowSize;
  private int playbackMode;
  private Main_VB mainScriptReference;
  private TimelineManagerFunctions timelineManagerFunctionsReference;
  private ObjectInspectionCamera objectInspectionScript;
  private GUIFunctions guiFunctionsReference;
  private CameraFunctions cameraFunctionsReference;
  private CannedAnimationFunctions cannedAnimationFunctionsReference;
  private VisibilityFunctions visibilityFunctionsReference;
  private SelectionFunctions selectionFunctionsReference;
  private UtilityFunctions utilityFunctionsReference;
  private systemLoadingBar systemLoadingBarReference;
  private SearchFunctions searchFunctionsReference;
  private XMLFunctions xmlFunctionsReference;
  private LoadingFunctions loadingFunctionsReference;
  private CameraManager cameraManagerReference;
  private VersionChecker versionCheckerReference;
  private bool menuFlag;
  public bool quickviewsFlag;
  private bool definitionFlag;
  private bool homeFlag;
  private bool viewsFlag;
  private bool toolsFlag;
  private bool drawFlag;
  private bool screenshotFlag;
  public bool quizFlag;
  private bool helpFlag;
  private bool searchFlag;
  private bool searchTypeFlag;
  private bool popupFlag;
  public bool landscapeFlag;
  public UnityEngine.GUISkin vbSkin;
  public UnityEngine.GUISkin helpSkin;
  private string hideShowLabel;
  private string controlLabel;
  private string autoCameraLabel;
  private UnityEngine.GameObject joy;
  private UnityEngine.GameObject lastBreadcrumbObj;
  private UnityScript.Lang.Array ancestorList;
  private string gender;
  /// <summary>
  /// Quickview lists for the circulatory, image and movie views; Awake creates them empty so later
  /// code can add to them without a null check.
  /// </summary>
  public System.Collections.Generic.List<quickviewsObject> circulatoryViews;
  public System.Collections.Generic.List<quickviewsObject> imageViews;
  public System.Collections.Generic.List<quickviewsObject> movieViews;
  public string quickviewsFullName;
  private string quickviewsTimeline;
  public string quickviewsSelection;
  public string lastQuickviewsSelection;
  private int rowCount;
  private int qvStart;
  private int qvEnd;
  private bool loading;
  private bool touchingGUI;
  private int loadContent;
  private int ppOrientation;
  public bool autoOffConfirm;
  private bool wasPlayingBeforeAutoOffConfirm;
  private string searchString;
  private UnityEngine.Rect searchRect;
  private bool showSearchResults;
  private UnityEngine.Rect searchResultsRect;
  private float searchResultsHeight;
  private int searchResultsWidth;
  private string lastSearchString;
  private string removeSpacesString;
  private bool kbWasOpened;
  private string searchingIndicator;
  private float lastSearchTime;
  private float addedTime;
  private string addedDisplay;
  private int resultsPage;
  private bool stringTooSmall;
  private int searchItemHeight;
  private int resultsPerPage;
  private bool touchWhileSearching;
  private string activeHelpTab;
  /// <summary>
  /// Starts at -1; the second home screen button sets it to 2049 when it resets the main camera's
  /// culling mask.
  /// </summary>
  public int lastCullingMask;
  public bool tappedAutoOffAlready;
  public bool quizzingMode;
  private bool lastQuizzingMode;
  public bool showingDrawPopupWarning;
  public bool joystickOn;
  private bool tookScreenshot;
  private bool emailScreenshot;
  private bool screenshotMessage;
  private float screenshotMessageTime;
  private bool atlasAdMessage;
  private float atlasAdMessageTime;
  /// <summary>
  /// Twenty-two titles that alternate between a numbered section title and that section's "Key
  /// Concepts" entry, so section n sits at index 2(n-1) and its key concepts at 2(n-1)+1.
  /// </summary>
  public UnityScript.Lang.Array sectionTitles;
  private string infoTextCh1;
  private string infoTextCh2;
  private string infoTextCh3;
  private string infoTextCh4;
  private string infoTextCh5;
  private string infoTextCh8;
  private string infoTextCh9;
  /// <summary>
  /// Seven entries in the order chapters 1 to 5, then 8, then 9, so the index does not equal the
  /// chapter number: infoTextCh8 is at index 5 and infoTextCh9 at index 6.
  /// </summary>
  private UnityScript.Lang.Array infoTextArray;
  private bool ewToolBool;
  private bool ewAniBool;
  private bool ewInfoBool;
  private bool ewPopupBool;
  private bool ewQuizBool;
  private bool ewPlayPauseBool;
  private UnityEngine.GameObject movieAsset;
  private UnityEngine.MovieTexture movieTex;
  private UnityEngine.Rect infoRectEW;
  private UnityEngine.Rect docsRectEW;
  private UnityEngine.Rect toolRectEW;
  private UnityEngine.Rect sceneRectEW;
  private UnityEngine.Rect popupRectEW;
  private UnityEngine.Rect subSceneRectEW;
  /// <summary>
  /// Stored as a double and set to -1 in the constructor.
  /// </summary>
  private double subSceneNumEW;
  private int popupWidthEW;
  private int popupHeightEW;
  private string popupStyleEW;
  public string transparentSolidLabel;
  /// <summary>
  /// Background textures for the current screen, loaded from Resources by the go*Screen methods and
  /// dropped again by destroyBgImages.
  /// </summary>
  private UnityEngine.Texture2D bgImagePortrait;
  private UnityEngine.Texture2D bgImageLandscape;
  private UnityEngine.Texture2D bgImageGradient;
  /// <summary>
  /// Flags for which screen is active; each go*Screen method sets its own flag and the matching
  /// leave method clears it.
  /// </summary>
  private bool onHomeScreen;
  private bool onMediaScreen;
  private bool onLearnScreen;
  /// <summary>
  /// Cleared by the second and third home screen buttons when they request a content load; while it
  /// is false, those buttons show the splash background and load the spinner frames.
  /// </summary>
  public bool loadedCurrentScene;
  public ReferenceManager referenceManager;
  public UnityEngine.GUISkin bottomBarSkin;
  public UnityEngine.GUISkin popupsSkin;
  public UnityEngine.GUISkin topAreaSkin;
  public UnityEngine.GUISkin searchSkin;
  public UnityEngine.GUISkin homescreenSkin;
  public UnityEngine.GUISkin arrowSkin;
  public UnityEngine.GUISkin quizSkin;
  private UnityEngine.Texture2D[] chapterButtons;
  private UnityEngine.Texture2D reviewKeyConceptsButton;
  private UnityEngine.Texture2D playAllButton;
  private int currentKCIndex;
  public bool currentlyLoading;
  /// <summary>
  /// Twelve spinner frames; Awake allocates the array, setSpinnerImages fills it, and
  /// destroySpinnerImages clears it.
  /// </summary>
  private UnityEngine.Texture2D[] spinnerTextures;
  private int spinCount;
  private float spinTimer;

  /// <summary>
  /// Sets field defaults before Unity calls Awake; the layout sizes given here are base values that
  /// Awake rescales with guiModifier().
  /// </summary>
  public guiMenu() {
    this.savedScreenshotPath = string.Empty;
    this.currentMovieName = string.Empty;
    this.bottomBarHeight = 59;
    this.topBarHeight = 50;
    this.breadcrumbHeight = 32;
    this.breadcrumbRows = 1;
    this.navTop = 104;
    this.navBottom = 410;
    this.navRight = 143;
    this.lastQuickviewsFlag = true;
    this.quickviewsScale = 850;
    this.searchScrollPosition = UnityEngine.Vector2.zero;
    this.popupStyle = string.Empty;
    this.arrowSize = 32;
    this.hideShowLabel = "Hide";
    this.controlLabel = "Joystick Control";
    this.autoCameraLabel = "Auto Off";
    this.gender = "female";
    this.quickviewsFullName = string.Empty;
    this.quickviewsTimeline = string.Empty;
    this.quickviewsSelection = "circulatory";
    this.lastQuickviewsSelection = string.Empty;
    this.rowCount = 6;
    // Awake overwrites this with 429 times guiModifier(), so this 394 is replaced before any
    // drawing.
    this.searchResultsWidth = 394;
    this.searchingIndicator = string.Empty;
    this.addedDisplay = string.Empty;
    this.searchItemHeight = 44;
    this.resultsPerPage = 14;
    this.activeHelpTab = "views";
    // -1 marks that no culling mask has been recorded yet.
    this.lastCullingMask = -1;
    this.sectionTitles = new UnityScript.Lang.Array(new System.Object[] { "1. Circulatory System Overview", "1. Key Concepts", "2. Systemic & Pulmonary Circulation", "2. Key Concepts", "3. Heart Overview", "3. Key Concepts", "4. Heart Wall", "4. Key Concepts", "5. Heart Chambers", "5. Key Concepts", "6. Blood Flow Through the Heart", "6. Key Concepts", "7. Heart Valves", "7. Key Concepts", "8. Cardiac Cycle", "8. Key Concepts", "9. Heart Conduction", "9. Key Concepts", "10. Vascular Anatomy", "10. Key Concepts", "11. Circulation", "11. Key Concepts" });
    this.infoTextCh1 = "Key concepts of this section:\n\n" + "• The heart provides the force that constantly pumps blood through the vasculature of the cardiovascular system and through the lungs of the respiratory system.\n\n" + "• Arteries carry blood away from the heart and veins carry blood to the heart.\n\n" + "• Systemic circulation describes how oxygenated and deoxygenated blood travels from the heart throughout the body.\n\n" + "• Pulmonary circulation describes how oxygenated and deoxygenated blood travels between the heart and lungs.";
    this.infoTextCh2 = "Key concepts of this section:\n\n" + "• The heart is located in the thoracic cavity between the lungs.\n\n" + "• The heart weighs less than a pound and is about the size of a fist. Its exterior appears conical; its interior contains four hollow chambers.\n\n" + "• The heart is surrounded by a number of structures that contribute to its role in blood circulation and is protected by the pericardium.";
    this.infoTextCh3 = "Key concepts of this section:\n\n" + "• The heart wall's three layers are the epicardium, the endocardium, and the myocardium.\n\n" + "• The myocardium provides most of the heart's pumping force.";
    this.infoTextCh4 = "Key concepts of this section:\n\n" + "• The heart has four internal chambers: two atria and two ventricles.\n\n" + "• The right side of the heart returns deoxygenated blood to the lungs.\n\n" + "• The left side of the heart delivers oxygenated blood throughout the body.";
    this.infoTextCh5 = "Key concepts of this section:\n\n" + "• Heart valves maintain proper flow and prevent backflow as blood moves through the heart and exits the heart.\n\n" + "• AV valves are located between the atria and ventricles.\n\n" + "• The pulmonary valve is located between the right ventricle and the pulmonary artery that brings blood to the lungs.\n\n" + "• The aortic valve is located between the left ventricle and the aorta.";
    this.infoTextCh8 = "Key concepts of this section:\n\n" + "• The vasculature is the network of blood vessels that delivers nutrients and removes waste from body tissues.\n\n" + "• The five types of blood vessels are arteries, arterioles, capillaries, venules, and veins.\n\n" + "• Capillary beds are networks of capillaries where nutrients and wastes, such as oxygen and carbon dioxide, are exchanged between interstitial fluid and blood.";
    this.infoTextCh9 = "Key concepts of this section:\n\n" + "• Pulmonary circulation is the path blood follows from the heart to the lungs and back to complete gas exchange.\n\n" + "• Systemic circulation is the path blood follows from the heart throughout tissues of the body and back to distribute nutrients and return waste.\n\n" + "• Coronary circulation is the path blood follows between the heart chambers and heart tissue to distribute nutrients and return waste.\n\n" + "• The aorta is the largest artery in the body, supplying other arteries with oxygenated blood from the heart's left ventricle.\n\n" + "• Other key arteries include: carotid arteries, brachial arteries, renal arteries, iliac arteries, femoral arteries, and popliteal arteries.\n\n" + "• The superior and inferior venae cave receive deoxygenated blood from the body's veins, emptying it into the heart's right atrium.\n\n" + "• Other key veins include: jugular veins, azygos vein, brachial veins, cephalic veins, renal veins, iliac veins, posterior tibial veins, femoral veins, and popliteal veins.";
    // The array holds the string values as they are at this point, so any later change to an
    // infoTextCh field does not reach infoTextArray.
    this.infoTextArray = new UnityScript.Lang.Array(new System.Object[] { this.infoTextCh1, this.infoTextCh2, this.infoTextCh3, this.infoTextCh4, this.infoTextCh5, this.infoTextCh8, this.infoTextCh9 });
    this.subSceneNumEW = -1;
    this.popupStyleEW = string.Empty;
    this.transparentSolidLabel = "Fade";
  }
  
  /// <summary>
  /// Returns the draw flag for callers outside this class; nothing shown here sets it.
  /// </summary>
  public virtual bool inDrawMode() {
    return this.drawFlag;
  }
  
  /// <summary>
  /// Allocates a new 12-slot array and loads frames "Spinner-1" through "Spinner-12" (index + 1),
  /// so index 0 holds Spinner-1. The "as" cast leaves a slot null when the resource is missing or
  /// is not a Texture2D.
  /// </summary>
  public virtual void setSpinnerImages() {
    this.spinnerTextures = new UnityEngine.Texture2D[12];
    for (int index = 0; index < 12; ++index) {
      this.spinnerTextures[index] = UnityEngine.Resources.Load("textures_hd/SPINNER/Spinner-" + (index + 1)) as UnityEngine.Texture2D;
    }
  }
  
  public virtual bool isSearchResultsShowing() {
    return this.showSearchResults;
  }
  
  /// <summary>
  /// Expects spinnerTextures to have at least 12 slots, which Awake and setSpinnerImages both
  /// provide. The references are dropped first so that UnloadUnusedAssets can release the frame
  /// textures once nothing else refers to them.
  /// </summary>
  public virtual void destroySpinnerImages() {
    for (int index = 0; index < 12; ++index) {
      this.spinnerTextures[index] = null;
    }
    UnityEngine.Resources.UnloadUnusedAssets();
  }
  
  /// <summary>
  /// Drops all three background references, then asks Unity to unload assets nothing refers to.
  /// Each go*Screen method reloads the backgrounds it needs, so this must run before those loads
  /// and not after them, or the new textures would be cleared at once.
  /// </summary>
  public virtual void destroyBgImages() {
    this.bgImageGradient = null;
    this.bgImagePortrait = null;
    this.bgImageLandscape = null;
    UnityEngine.Resources.UnloadUnusedAssets();
  }
  
  /// <summary>
  /// Collects references to the sibling components and scene objects, scales the layout sizes, and
  /// loads the GUI skins. Unity runs it before Start, so goToHomeScreen can already use
  /// mainScriptReference.
  /// </summary>
  public virtual void Awake() {
    // Resets the stored "_launchMovie" preference to 0 on every launch.
    UnityEngine.PlayerPrefs.SetInt("_launchMovie", 0);
    this.spinnerTextures = new UnityEngine.Texture2D[12];
    this.referenceManager = (ReferenceManager) UnityEngine.GameObject.Find("RefMan").GetComponent("ReferenceManager");
    this.circulatoryViews = new System.Collections.Generic.List<quickviewsObject>();
    this.imageViews = new System.Collections.Generic.List<quickviewsObject>();
    this.movieViews = new System.Collections.Generic.List<quickviewsObject>();
    this.ancestorList = new UnityScript.Lang.Array();
    UnityEngine.GameObject main = UnityEngine.GameObject.Find("Main Camera");
    this.helpSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("HelpSkin");
    this.touchingGUI = false;
    // Each size is a base value times guiModifier(), rounded to an integer with parseInt. With
    // guiModifier() at 1.0, bottomBarHeight stays 59; at 2.0 it would be 118.
    this.bottomBarHeight = UnityScript.Lang.UnityBuiltins.parseInt(59 * this.guiModifier());
    this.topBarHeight = UnityScript.Lang.UnityBuiltins.parseInt(50 * this.guiModifier());
    this.breadcrumbHeight = UnityScript.Lang.UnityBuiltins.parseInt(32 * this.guiModifier());
    this.navTop = UnityScript.Lang.UnityBuiltins.parseInt(104 * this.guiModifier());
    this.navBottom = UnityScript.Lang.UnityBuiltins.parseInt(410 * this.guiModifier());
    this.navRight = UnityScript.Lang.UnityBuiltins.parseInt(143 * this.guiModifier());
    this.quickviewsScale = 850 * this.guiModifier();
    this.arrowSize = UnityScript.Lang.UnityBuiltins.parseInt(32 * this.guiModifier());
    this.searchResultsWidth = UnityScript.Lang.UnityBuiltins.parseInt(429 * this.guiModifier());
    this.searchItemHeight = UnityScript.Lang.UnityBuiltins.parseInt(44 * this.guiModifier());
    this.timelineManagerFunctionsReference = (TimelineManagerFunctions) this.GetComponent("TimelineManagerFunctions");
    this.versionCheckerReference = (VersionChecker) this.GetComponent("VersionChecker");
    this.objectInspectionScript = (ObjectInspectionCamera) main.GetComponent("ObjectInspectionCamera");
    this.guiFunctionsReference = (GUIFunctions) this.GetComponent("GUIFunctions");
    this.cameraFunctionsReference = (CameraFunctions) this.GetComponent("CameraFunctions");
    this.cannedAnimationFunctionsReference = (CannedAnimationFunctions) this.GetComponent("CannedAnimationFunctions");
    this.visibilityFunctionsReference = (VisibilityFunctions) this.GetComponent("VisibilityFunctions");
    this.selectionFunctionsReference = (SelectionFunctions) this.GetComponent("SelectionFunctions");
    this.utilityFunctionsReference = (UtilityFunctions) this.GetComponent("UtilityFunctions");
    this.searchFunctionsReference = (SearchFunctions) this.GetComponent("SearchFunctions");
    this.xmlFunctionsReference = (XMLFunctions) this.GetComponent("XMLFunctions");
    this.mainScriptReference = (Main_VB) this.GetComponent("Main_VB");
    this.loadingFunctionsReference = (LoadingFunctions) this.GetComponent("LoadingFunctions");
    this.cameraManagerReference = (CameraManager) UnityEngine.GameObject.Find("Main Camera").GetComponent("CameraManager");
    this.toolsRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.menuRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.quickviewsRect = new UnityEngine.Rect(0, 0, 0, 0);
    // The definition rectangle starts at x = 1025, one pixel past the 1024-wide base layout, while
    // the other panels start at the origin with zero size.
    this.definitionRect = new UnityEngine.Rect(1025, 0, 0, 0);
    this.popupRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.helpRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.drawRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.screenshotRect = new UnityEngine.Rect(0, 0, 0, 0);
    this.quizRect = new UnityEngine.Rect(0, 0, 0, 0);
    // The marketing rectangle covers the whole screen at the size it has when Awake runs.
    this.marketingRect = new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
    UnityEngine.GameObject loadbarfill = UnityEngine.GameObject.Find("systemLoadBarFill");
    this.systemLoadingBarReference = (systemLoadingBar) loadbarfill.GetComponent("systemLoadingBar");
    this.quickviewsFlag = true;
    this.quizzingMode = false;
    this.lastQuizzingMode = false;
    this.showingDrawPopupWarning = false;
    this.tookScreenshot = false;
    this.atlasAdMessage = false;
    this.emailScreenshot = false;
    this.screenshotMessage = false;
    // Picks between two skin sets, the second named with an _HD suffix. Both sets fill the same
    // eight skin fields, so later code reads the skin fields without knowing which set was chosen.
    if (this.usingiPad2()) {
      this.vbSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("VB_GUISkin");
      this.bottomBarSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("BottomBarItems_Dark");
      this.popupsSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("Popups_Dark");
      this.topAreaSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("TopArea_Dark");
      this.searchSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("SearchSkin_Dark");
      this.arrowSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("ArrowsSkin_Dark");
      this.quizSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("QuizSkin_Dark");
      this.homescreenSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("HomescreenSkin");
    } else {
      this.vbSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("VB_GUISkin_HD");
      this.bottomBarSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("BottomBarItems_Dark_HD");
      this.popupsSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("Popups_Dark_HD");
      this.topAreaSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("TopArea_Dark_HD");
      this.searchSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("SearchSkin_Dark_HD");
      this.arrowSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("ArrowsSkin_Dark_HD");
      this.quizSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("QuizSkin_Dark_HD");
      this.homescreenSkin = (UnityEngine.GUISkin) UnityEngine.Resources.Load("HomescreenSkin_HD");
    }
    this.moviePlayTime = 0;
    // Runs only after every skin field has been assigned.
    this.changeSkinColors();
  }
  
  /// <summary>
  /// As written, this returns true, so guiModifier() yields 1.0 and the scaled sizes equal their
  /// base values.
  /// </summary>
  public virtual bool usingiPad2() {
    return true;
  }
  
  /// <summary>
  /// Scale factor for layout sizes: 1.0 when usingiPad2() is true, 2.0 otherwise.
  /// </summary>
  public virtual float guiModifier() {
    if (this.usingiPad2()) {
      return 1.0f;
    } else {
      return 2.0f;
    }
  }
  
  /// <summary>
  /// Clears the search text and sets lastSearchString to the same empty value, hides the header,
  /// and then shows the home screen.
  /// </summary>
  public virtual void Start() {
    this.searchString = string.Empty;
    this.lastSearchString = this.searchString;
    this.kbWasOpened = false;
    this.toggleHeader(false);
    this.goToHomeScreen();
  }
  
  /// <summary>
  /// Resets the shift, tools, pause and auto-off confirmation state, loads the HOME image for both
  /// orientations plus the gradient, marks the home screen active, and shows the cursor.
  /// </summary>
  public virtual void goToHomeScreen() {
    this.mainScriptReference.shiftDown = false;
    this.toolsFlag = false;
    this.manuallyPaused = false;
    this.autoOffConfirm = false;
    this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Gradient") as UnityEngine.Texture2D;
    this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/HOME") as UnityEngine.Texture2D;
    this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/HOME") as UnityEngine.Texture2D;
    this.onHomeScreen = true;
    UnityEngine.Screen.showCursor = true;
  }
  
  /// <summary>
  /// Must run before a home screen button loads a new background, because destroyBgImages nulls the
  /// background fields.
  /// </summary>
  public virtual void leaveHomeScreen() {
    this.destroyBgImages();
    this.onHomeScreen = false;
  }
  
  /// <summary>
  /// Draws five invisible "noBG" buttons side by side along the bottom of the 1024-wide base
  /// layout, each 204.8 wide (1024 / 5) at x = 0, 204.8, 409.6, 614.4 and 819.2. Each button is
  /// followed by an icon box 100 wide, centred in the same slot and scaled by scaleMod.
  /// </summary>
  public virtual void drawHomeScreen() {
    UnityEngine.GUI.skin = this.homescreenSkin;
    int items = 5;
    float home_width = 206 * this.guiModifier();
    float home_height = 175 * this.guiModifier();
    // With guiModifier() at 1.0, home_width is 206 and padding is (206 - 100) / 2 = 53.
    float padding = (home_width - 100) / 2;
    UnityEngine.GUI.BeginGroup(this.insidePlacementRect);
    // Slot width for the icon boxes, with a minimum of 100. Five items give 204.8, which is above
    // the minimum and matches the fixed button widths.
    float btn_width = 1024 / UnityScript.Lang.UnityBuiltins.parseFloat(items);
    if (!(btn_width >= 100)) btn_width = 100;
    // Offset that centres the first 100-wide icon box in its slot: (204.8 - 206) / 2 + 53 = 52.4,
    // so the box centre is at 102.4, half of 204.8. Adding btn_width after each box moves the next
    // box into the next slot: 257.2, 462.0, 666.8, 871.6.
    float left_pos = (btn_width - home_width) / 2 + padding;
    // Top of the button row: 768 - 200 = 568 at guiModifier() 1.0.
    float slide_y = 768 - 200 * this.guiModifier();
    // The first slot leaves the home screen and opens the learn screen. Each icon box is drawn
    // after its button so the icon sits on top; a GUI.Box does not react to clicks, so the click
    // still reaches the button.
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(0 * this.scaleMod, slide_y * this.scaleMod, 204.8f * this.scaleMod, home_height * this.scaleMod), string.Empty, "noBG")) {
      this.manuallyPaused = false;
      this.leaveHomeScreen();
      this.goToLearnScreen();
    }
    UnityEngine.GUI.Box(new UnityEngine.Rect(left_pos * this.scaleMod, slide_y * this.scaleMod, 100 * this.scaleMod, home_height * this.scaleMod), string.Empty, "LearnLand");
    left_pos += btn_width;
    // The second slot requests a content load when "_load_content" is below 22 or no "component"
    // object exists. Otherwise it resets the loaded scene to the female, circulatory quickview
    // state.
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(204.8f * this.scaleMod, slide_y * this.scaleMod, 204.8f * this.scaleMod, home_height * this.scaleMod), string.Empty, "noBG")) {
      if (UnityEngine.PlayerPrefs.GetInt("_load_content") < 22 || !UnityEngine.GameObject.Find("component")) {
        // Before a load is requested, the current "component" object is deselected and destroyed,
        // and the controls, joystick renderer and wheel texture are hidden.
        if (UnityEngine.GameObject.Find("component")) {
          this.selectionFunctionsReference.deselectAll("placeholder");
          UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("component"));
        }
        this.toggleControls(false);
        this.mainScriptReference.joystick.renderer.enabled = false;
        this.mainScriptReference.wheel.guiTexture.enabled = false;
        this.loadedCurrentScene = false;
        // Stores 25 in "_load_content"; the third slot stores 26 in the same place.
        UnityEngine.PlayerPrefs.SetInt("_load_content", 25);
      } else {
        this.genderChanged = true;
        this.mainScriptReference.gender = "female";
        // The camera and its light get mask 2049 only when the camera mask is not 0, but
        // lastCullingMask is set to 2049 either way.
        if (this.mainScriptReference.mainCamera.camera.cullingMask != 0) {
          this.mainScriptReference.mainCamera.camera.cullingMask = 2049;
          this.mainScriptReference.mainCamera.light.cullingMask = 2049;
        }
        this.lastCullingMask = 2049;
        this.quickviewsFullName = string.Empty;
        this.quizFlag = false;
        // inTabSwitch works as a one-shot guard: while it is set, the selection is left as it is
        // and the flag is cleared, so only the next click resets the selection to "circulatory".
        if (!this.inTabSwitch) this.quickviewsSelection = "circulatory"; else this.inTabSwitch = false;
        this.quickviewsFlag = true;
        this.lastQuickviewsSelection = string.Empty;
      }
      this.leaveHomeScreen();
      // The splash background and spinner frames are loaded only while loadedCurrentScene is
      // false. The first branch above clears that flag, so a load request always shows the splash.
      if (!this.loadedCurrentScene) {
        this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Splash Gradient") as UnityEngine.Texture2D;
        this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/SPLASH") as UnityEngine.Texture2D;
        this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/SPLASH") as UnityEngine.Texture2D;
        this.setSpinnerImages();
      }
      // The white background and changeSkinColors call run on both branches, after the new
      // backgrounds are chosen.
      this.mainScriptReference.mainCamera.camera.backgroundColor = UnityEngine.Color.white;
      this.changeSkinColors();
    }
    UnityEngine.GUI.Box(new UnityEngine.Rect(left_pos * this.scaleMod, slide_y * this.scaleMod, 100 * this.scaleMod, home_height * this.scaleMod), string.Empty, "ExploreLand");
    left_pos += btn_width;
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(409.6f * this.scaleMod, slide_y * this.scaleMod, 204.8f * this.scaleMod, home_height * this.scaleMod), string.Empty, "noBG")) {
      // The third slot tests only "_load_content" below 22, not whether "component" exists. When
      // content is loaded, it turns off quickviews, clears their selection, and switches the
      // buttons to quiz mode.
      if (UnityEngine.PlayerPrefs.GetInt("_load_content") < 22) {
        if (UnityEngine.GameObject.Find("component")) {
          this.selectionFunctionsReference.deselectAll("placeholder");
          UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("component"));
        }
        this.toggleControls(false);
        this.mainScriptReference.joystick.renderer.enabled = false;
        this.mainScriptReference.wheel.guiTexture.enabled = false;
        this.loadedCurrentScene = false;
        UnityEngine.PlayerPrefs.SetInt("_load_content", 26);
      } else {
        this.quickviewsFlag = false;
        this.quickviewsSelection = string.Empty;
        this.toggleButtons("quiz");
        this.quizFlag = true;
      }
      this.leaveHomeScreen();
      if (!this.loadedCurrentScene) {
        this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Splash Gradient") as UnityEngine.Texture2D;
        this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/SPLASH") as UnityEngine.Texture2D;
        this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/SPLASH") as UnityEngine.Texture2D;
        this.setSpinnerImages();
      }
      this.mainScriptReference.mainCamera.camera.backgroundColor = UnityEngine.Color.white;
      this.changeSkinColors();
    }
    UnityEngine.GUI.Box(new UnityEngine.Rect(left_pos * this.scaleMod, slide_y * this.scaleMod, 100 * this.scaleMod, home_height * this.scaleMod), string.Empty, "TakeQuizLand");
    left_pos += btn_width;
    // The fourth slot leaves the home screen and opens the media screen.
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(614.4f * this.scaleMod, slide_y * this.scaleMod, 204.8f * this.scaleMod, home_height * this.scaleMod), string.Empty, "noBG")) {
      this.leaveHomeScreen();
      this.goToMediaScreen();
    }
    UnityEngine.GUI.Box(new UnityEngine.Rect(left_pos * this.scaleMod, slide_y * this.scaleMod, 100 * this.scaleMod, home_height * this.scaleMod), string.Empty, "MediaLand");
    left_pos += btn_width;
    // The fifth slot only sets helpFlag; it does not call leaveHomeScreen, so the home screen
    // stays active and keeps its backgrounds.
    if (UnityEngine.GUI.Button(new UnityEngine.Rect(819.2f * this.scaleMod, slide_y * this.scaleMod, 204.8f * this.scaleMod, home_height * this.scaleMod), string.Empty, "noBG")) this.helpFlag = true;
    UnityEngine.GUI.Box(new UnityEngine.Rect(left_pos * this.scaleMod, slide_y * this.scaleMod, 100 * this.scaleMod, home_height * this.scaleMod), string.Empty, "AccessHelpLand");
    left_pos += btn_width;
    // Puts back the default skin that the top of this method replaced with homescreenSkin, so GUI
    // code drawn later uses vbSkin.
    UnityEngine.GUI.skin = this.vbSkin;
    UnityEngine.GUI.EndGroup();
  }
  
  /// <summary>
  /// Expects the home screen to have been left already: it sets onMediaScreen but does not clear
  /// onHomeScreen. It stores "_onMediaScreen" as 1 in PlayerPrefs so the value also persists
  /// between sessions.
  /// </summary>
  public virtual void goToMediaScreen() {
    this.onMediaScreen = true;
    UnityEngine.PlayerPrefs.SetInt("_onMediaScreen", 1);
    this.mainScriptReference.mainCamera.camera.backgroundColor = UnityEngine.Color.black;
    this.changeSkinColors();
    this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Gradient") as UnityEngine.Texture2D;
    this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/GALLERY") as UnityEngine.Texture2D;
    this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/GALLERY") as UnityEngine.Texture2D;
  }
  
  /// <summary>
  /// Resets the stored "_onMediaScreen" to 0 and releases the gallery backgrounds that
  /// goToMediaScreen loaded.
  /// </summary>
  public virtual void leaveMediaScreen() {
    this.onMediaScreen = false;
    UnityEngine.PlayerPrefs.SetInt("_onMediaScreen", 0);
    this.destroyBgImages();
  }
  
  /// <summary>
  /// Label positions are scaled by scaleMod, while their sizes are scaled by guiModifier().
  /// showMediaViews is called inside the group, so the rectangles it draws are relative to
  /// insidePlacementRect.
  /// </summary>
  public virtual void drawMediaScreen() {
    UnityEngine.GUI.BeginGroup(this.insidePlacementRect);
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 * this.scaleMod, 74 * this.scaleMod, 400 * this.guiModifier(), 30 * this.guiModifier()), "Gallery: Physiology and Pathology");
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 * this.scaleMod, 160 * this.scaleMod, 400 * this.guiModifier(), 30 * this.guiModifier()), "Animations");
    UnityEngine.GUI.Label(new UnityEngine.Rect(20 * this.scaleMod, 488 * this.scaleMod, 400 * this.guiModifier(), 30 * this.guiModifier()), "Illustrations");
    this.showMediaViews();
    UnityEngine.GUI.EndGroup();
  }
  
  /// <summary>
  /// Loads the SHOW background for both orientations, switches the camera background to black, and
  /// refreshes the skin colors through changeSkinColors before marking the learn screen active.
  /// </summary>
  public virtual void goToLearnScreen() {
    this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Gradient") as UnityEngine.Texture2D;
    this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/SHOW") as UnityEngine.Texture2D;
    this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/SHOW") as UnityEngine.Texture2D;
    this.mainScriptReference.mainCamera.camera.backgroundColor = UnityEngine.Color.black;
    this.changeSkinColors();
    this.onLearnScreen = true;
  }
  
  /// <summary>
  /// Releases the backgrounds and the chapter button textures, then clears onLearnScreen and
  /// endOfScene so the next visit starts with both false.
  /// </summary>
  public virtual void leaveLearnScreen() {
    this.destroyBgImages();
    this.destroyChapterButtons();
    this.onLearnScreen = false;
    this.endOfScene = false;
  }
}
