/*
 * Persistent singleton that opens confirmation dialogs on an overlay canvas: a quit dialog when
 * Quit is pressed and none is open, and an end-of-match dialog on request. Each dialog is
 * instantiated from a prefab, given a ConfirmDialog_Config with its question, option labels,
 * cursor prefab and options script, then parented to the canvas and stretched to fill it.
 */
using UnityEngine;
 
public class UIInputController : Singleton<UIInputController>
{
    //prefabs    
    public GameObject quitDialogPrefab;
    public GameObject quitCursorPrefab;
    public QuitDialogOptionsScript quitDialogOptionsScript;
    public GameObject endMatchDialogPrefab;
    public EndMatchDialogOptionsScript endMatchDialogOptionsScript;
    public GameObject endMatchCursorPrefab;
    //parents
    public GameObject overlayCanvas;

    //containers
    private ConfirmDialog quitDialog;
    private ConfirmDialog endMatchDialog;


    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        // Falls back to the gameObject of an OverlayMetaCanvas in the scene when no canvas was
        // assigned in the inspector.
        if (overlayCanvas == null)
        {
            overlayCanvas = FindObjectOfType<OverlayMetaCanvas>().gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The null check stops a second quit dialog from opening while one exists; because a
        // destroyed Unity object compares equal to null, destroying the dialog allows a new one.
        if (Input.GetButtonDown("Quit") && quitDialog == null)
        {
            CreateQuitDialog();
        }
    }

    public void CreateQuitDialog()
    {
        GameObject dialog =  Instantiate(quitDialogPrefab, Vector3.zero, Quaternion.identity);
        quitDialog = dialog.GetComponent<ConfirmDialog>();
         //add config
        ConfirmDialog_Config quitDialogConfig = dialog.AddComponent<ConfirmDialog_Config>();
        quitDialogConfig.Init("Are you certain???", new string[] {"YES", "NO"}, quitCursorPrefab, quitDialogOptionsScript, quitDialog);
       
        // SetParent keeps the world position by default, so scale and offsets are reset afterwards
        // to make the rect fill the canvas exactly.
        dialog.transform.SetParent(overlayCanvas.transform);
        
        RectTransform rect = dialog.GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        rect.offsetMin = new Vector2(0,0) ;
        rect.offsetMax = new Vector2(0,0);
    }

    public void CreateMatchEndDialog (int winner_num)
    {
        GameObject dialog = Instantiate(endMatchDialogPrefab, Vector3.zero, Quaternion.identity);
        endMatchDialog = dialog.GetComponent<ConfirmDialog>();
        ConfirmDialog_Config config = dialog.AddComponent<ConfirmDialog_Config>();
        string question = "You've won. ";
        // Any player number other than 1 counts as a loss; for example, 2 gives "You've lost.
        // Shall we move on or try again?"
        if(winner_num != 1) 
        {
            question = "You've lost. ";
        }
        question += "Shall we move on or try again?";
        config.Init(question, new string[] {"I have awoken", "Try again"}, endMatchCursorPrefab, endMatchDialogOptionsScript, endMatchDialog);
        dialog.transform.SetParent(overlayCanvas.transform);
        
        RectTransform rect = dialog.GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        rect.offsetMin = new Vector2(0,0) ;
        rect.offsetMax = new Vector2(0,0);
    }
}
