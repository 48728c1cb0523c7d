using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Default IAP settings offer no products.
/// </summary>
public class IAPSettings {

	/// <summary>
	/// A list of product IDs.
	/// </summary>
	public virtual IEnumerable<string> productIds {
		get {
			yield break;
		}
	}

	/// <summary>
	/// A list of EditorStoreProduct which are used only in the editor.
	/// </summary>
	public virtual IEnumerable<EditorStoreProduct> productStubs {
		get {
			yield break;
		}
	}

	public virtual string GetSpriteName(string productId) {
		return "empty";
	}

	/// <summary>
	/// Throws unless overridden, so every product that a subclass lists must also be handled here.
	/// </summary>
	public virtual void ApplyProduct(string productId) {
		throw new InvalidOperationException();
	}
}
