/*
 * Small immediate-mode debug widgets built on GUILayout, where each control's Draw runs inside a
 * GUI pass and Panel draws its children in order inside one scroll view. Labels, option lists and
 * toggle values come from delegates that are read again on every Draw, and button callbacks run
 * during that same pass when a click is reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DebugGUI;

namespace DebugGUI
{
    /// <summary>
    /// Base control; its Draw draws nothing.
    /// </summary>
    public class Control
    {
        public virtual void Draw()
        {
        }
    }

    public class Panel : Control
    {
        private List<Control> _controls = new List<Control>();
        /// <summary>
        /// Kept across passes because BeginScrollView only returns the updated position; without
        /// storing it the view would snap back every frame.
        /// </summary>
        private Vector2 _scrollPosition = Vector2.zero;

        public Panel()
        {
        }

        /// <summary>
        /// Copies the given controls into this panel's own list; later additions go through the
        /// controls property.
        /// </summary>
        public Panel(IEnumerable<Control> controls)
        {
            _controls.AddRange(controls);
        }

        public List<Control> controls
        {
            get { return _controls; }
        }

        public override void Draw()
        {
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
            foreach (var control in _controls)
            {
                control.Draw();
            }
            // Must pair with BeginScrollView even when there are no controls, or GUILayout's
            // layout groups fall out of balance.
            GUILayout.EndScrollView();
        }
    }

    public class Space : Control
    {
        private float _height;

        public Space(float height)
        {
            _height = height;
        }

        /// <summary>
        /// Default gap of 20 pixels.
        /// </summary>
        public Space()
            : this(20)
        {
        }

        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        public override void Draw()
        {
            GUILayout.Space(_height);
        }
    }

    public class LabelField : Control
    {
        private string _label;
        /// <summary>
        /// Evaluated on each Draw so the second label shows the current value; the string
        /// constructor wraps a fixed text in a lambda.
        /// </summary>
        private Func<string> _label2;

        public LabelField(string label, string label2) : this(label, () => label2)
        {
        }

        public LabelField(string label, Func<string> label2)
        {
            _label = label;
            _label2 = label2;
        }

        public override void Draw()
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(_label);
            GUILayout.Label(_label2());
            GUILayout.EndHorizontal();
        }
    }

    public class Button : Control
    {
        private string _text;
        private ButtonCallback _callback;

        public Button(string text, ButtonCallback callback)
        {
            _text = text;
            _callback = callback;
        }

        public override void Draw()
        {
            if (GUILayout.Button(_text))
            {
                // GUILayout.Button is true only on the pass that sees the click, so the callback
                // runs once per click, inside the GUI pass.
                _callback();
            }
        }
    }

    public class ListBox : Control
    {
        private string _label;
        private ListBoxCallback _callback;
        /// <summary>
        /// Called on every Draw, so the set of buttons can change between frames; the array
        /// constructors capture the array itself, so later edits to its elements show up.
        /// </summary>
        private System.Func<ListBoxOption[]> _options;

        private GUILayoutOption[] _buttonOptions;

        public ListBox(string label, System.Func<ListBoxOption[]> options, ListBoxCallback callback)
        {
            _label = label;
            _callback = callback;
            _options = options;
        }

        public ListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : this(label, () => options, callback)
            
        {
        }

        public ListBox(System.Func<ListBoxOption[]> options, ListBoxCallback callback) : this(null, options, callback)
        {
        }

        public ListBox(ListBoxOption[] options, ListBoxCallback callback) : this(() => options, callback)
        {
        }

        public override void Draw()
        {
            GUILayout.BeginHorizontal();
            // The label is skipped when null or empty; ScrollListBox draws it unconditionally.
            if (!string.IsNullOrEmpty(_label))
            {
                GUILayout.Label(_label);
            }
            foreach (var option in _options())
            {
                if (GUILayout.Button(option.name))
                {
                    // The clicked option object itself is passed back, so its value can carry any
                    // payload.
                    _callback(option);
                }
            }
            GUILayout.EndHorizontal();
        }
    }

    public class ListBoxOption
    {
        private string _name;
        private object _value;

        /// <summary>
        /// The value defaults to null for options identified by name alone.
        /// </summary>
        public ListBoxOption(string name, object value = null)
        {
            _name = name;
            _value = value;
        }

        public string name
        {
            get { return _name; }
        }

        public object value
        {
            get { return _value; }
        }
    }

    public class ScrollListBox : Control
    {
        private string _label;
        private ListBoxCallback _callback;
        private System.Func<ListBoxOption[]> _options;

        private GUILayoutOption[] _scrollViewOptions;
        private Vector2 _scrollPosition = Vector2.zero;

        public ScrollListBox(string label, System.Func<ListBoxOption[]> options, ListBoxCallback callback)
        {
            _label = label;
            _callback = callback;
            _options = options;
        }

        public ScrollListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : this(label, () => options, callback)
        {
        }

        public ScrollListBox(System.Func<ListBoxOption[]> options, ListBoxCallback callback) : this(null, options, callback)
        {
        }

        public ScrollListBox(ListBoxOption[] options, ListBoxCallback callback) : this(() => options, callback)
        {
        }

        public GUILayoutOption[] scrollViewOptions
        {
            get { return _scrollViewOptions; }
            set { _scrollViewOptions = value; }
        }


        public override void Draw()
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(_label);
            GUILayout.BeginVertical();
            // A null option array is replaced with an empty one, so the scroll view gets no layout
            // options.
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, scrollViewOptions ?? new GUILayoutOption[0]);
            foreach (var option in _options())
            {
                if (GUILayout.Button(option.name))
                {
                    _callback(option);
                }
            }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }
    }

    public class Toggle : Control
    {
        private string _label;
        private System.Func<bool> _getter;
        private System.Action<bool> _setter;

        public Toggle(string label, System.Func<bool> getter, System.Action<bool> setter)
        {
            _label = label;
            _getter = getter;
            _setter = setter;
        }

        public override void Draw()
        {
            // The setter is called on every Draw with the toggle's state, even when the user did
            // not change it.
            _setter(GUILayout.Toggle(_getter(), _label));
        }
    }
}
