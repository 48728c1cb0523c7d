/*
 * Provides an in-game debug window drawn with Unity's immediate-mode GUI, laid out in a virtual
 * screen whose height is guiScreenHeight and scaled to the real screen. Window sizes and centers
 * its rect at Start, lets the user resize it in Update by dragging near its bottom-right corner,
 * and in OnGUI draws a closable, draggable window that holds a Panel of controls. TabControl pairs
 * a ListBox of page titles with a Panel that holds only the selected page's control, and swaps
 * that control whenever the selection changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace DebugGUI
{
  public class Window : MonoBehaviour
  {
    public enum SizeMode
    {
      Pixel,
      Percent,
    }

    public string title = "Debug GUI";
    public SizeMode sizeMode;
    public float width = 320f;
    public float height = 320f;
    public float guiScreenHeight = 640f;
    public bool visible = true;

    private Rect _rect;
    private Panel _panel = new Panel();

    public List<Control> controls { get { return _panel.controls; } }

    /// <summary>
    /// Real screen height over virtual height; for example a 1280-pixel-high screen with
    /// guiScreenHeight 640 gives 2, so each GUI unit covers 2 pixels.
    /// </summary>
    public float guiScale { get { return Screen.height / guiScreenHeight; } }
    public Rect rect { get { return _rect; } }

    private bool _resizing;
    private Vector2 _resizingClickPos = Vector2.zero;

    void Start()
    {
      InitializeRect();
    }

    void Update()
    {
      // Input has its origin at the bottom-left and the GUI at the top-left, so y is flipped, then
      // divided by the scale so the point can be compared with _rect.
      Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) * (1/guiScale);

      if (Input.GetMouseButtonDown(0))
      {
        // The click's offset from the bottom-right corner is kept so the corner does not jump to
        // the cursor; resizing starts only within 20 GUI units on both axes.
        _resizingClickPos.x = mousePos.x - _rect.xMax;
        _resizingClickPos.y = mousePos.y - _rect.yMax;
        if (Mathf.Abs(_resizingClickPos.x) <= 20f && Mathf.Abs(_resizingClickPos.y) <= 20f)
          _resizing = true;
      }
      else if (!Input.GetMouseButton(0))
      {
        _resizing = false;
      }

      if (_resizing)
      {
        // The corner follows the mouse minus the original offset; the size may drop below 100
        // here, and DrawWindow raises it to 100 before drawing.
        _rect.width = mousePos.x - _rect.x - _resizingClickPos.x;
        _rect.height = mousePos.y - _rect.y - _resizingClickPos.y;
      }
    }

    void OnGUI()
    {
      // Must be set before drawing, so that every rect below is in virtual units.
      GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * guiScale);

      if (visible)
        DrawWindow();
    }

    void InitializeRect()
    {
      switch (sizeMode)
      {
      case SizeMode.Pixel:
        _rect.width = width;
        _rect.height = height;
        break;
      case SizeMode.Percent:
        // In Percent mode the fields are percentages of the virtual screen; a 1920x1080 screen at
        // height 640 gives scale 1.6875 and virtual width about 1137.8, so 50 becomes 569.
        _rect.width = Mathf.Round(Screen.width/guiScale*width/100f);
        _rect.height = Mathf.Round(Screen.height/guiScale*height/100f);
        break;
      }

      _rect.x = (Screen.width/guiScale - _rect.width) / 2;
      _rect.y = (Screen.height/guiScale - _rect.height) / 2;
    }

    void DrawWindow()
    {
      _rect.width = Mathf.Max(_rect.width, 100);
      _rect.height = Mathf.Max(_rect.height, 100);
      // GUI.Window returns the rect after any drag, so assigning it back keeps the move.
      _rect = GUI.Window(0, _rect, id =>
      {
        // The 35x25 close button sits 5 units in from the top-right corner; it only hides the
        // window until visible is set again.
        if (GUI.Button(new Rect(_rect.width - 35 - 5, 5, 35, 25), "x"))
          visible = false;
        GUI.DragWindow(new Rect(0, 0, _rect.width, 20));

        GUILayout.Space(10);
        _panel.Draw();
      }, title);
    }
  }

  public class TabControl : Control
  {
    private Panel _basePanel = new Panel();
    private Panel _pagePanel;
    private TabPage[] _tabPages;

    private int _selectedIndex = -1;

    public TabControl(TabPage[] tabPages)
    {
      _tabPages = tabPages;

      // Each page's title becomes an option whose value is its index, and picking an option sets
      // selectedIndex.
      var options = tabPages.Select((page, index) => new ListBoxOption(page.text, index)).ToArray();
      _basePanel.controls.Add(new ListBox(options, selectedOption =>
      {
        selectedIndex = (int)selectedOption.value;
      }));

      _pagePanel = new Panel();
      _basePanel.controls.Add(_pagePanel);

      selectedIndex = 0;
    }

    public int selectedIndex
    {
      get { return _selectedIndex; }
      set
      {
        // An out-of-range or negative value gives null, which sets -1 and leaves the page panel's
        // current content in place.
        var tabPage = _tabPages.ElementAtOrDefault(value);
        if (tabPage != null)
        {
          _selectedIndex = value;
          _pagePanel.controls.Clear();
          _pagePanel.controls.Add(tabPage.control);
        }
        else
        {
          _selectedIndex = -1;
        }
      }
    }

    public override void Draw()
    {
      _basePanel.Draw();
    }
  }

  public class TabPage
  {
    private string _text;
    private Control _control;

    public TabPage(string text, Control control)
    {
      _text = text;
      _control = control;
    }

    public string text { get { return _text; } }
    public Control control { get { return _control; } }
  }
}
