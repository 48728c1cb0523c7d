/*
 * A store product's id, localized title, description and formatted price, plus an IntPtr handle.
 */
using System;

public interface IIAPProduct {
    IntPtr ptr { get; }
    string productIdentifier { get; }
    string localizedTitle { get; }
    string localizedDescription { get; }
    string formattedPrice { get; }
}
