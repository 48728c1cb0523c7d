/*
 * A callback for a debug GUI list box, given the chosen option.
 */
namespace DebugGUI {
    public delegate void ListBoxCallback(ListBoxOption option);
}
