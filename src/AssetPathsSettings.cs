/*
 * Builds asset paths under root; a subclass must supply root, because Path.Combine rejects null.
 */
using System.IO;
using UnityEngine;

public class AssetPathsSettings {

	public virtual string root { get { return null; } }
	public virtual string evolutionRequirementsView { get { return Path.Combine(root, "Evolution Requirements View"); } }
}
