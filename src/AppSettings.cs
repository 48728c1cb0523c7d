/*
 * Holds the game's tunable settings and the metadata assets loaded from Resources. The constructor
 * loads every character, cage item, field item and field product asset into dictionaries keyed by
 * id, with cage items grouped by type first. The virtual members return neutral defaults, such as
 * fresh settings objects, null, false or "Normal", which subclasses can override.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class AppSettings {

	Dictionary<string, CharacterMetadata> _characters;
	Dictionary<string, Dictionary<string, CageItemMetadata>> _cageItems;
	Dictionary<string, FieldItemMetadata> _fieldItems;
	Dictionary<string, FieldProductMetadata> _fieldProducts;

	public AppSettings() {
		_characters = new Dictionary<string, CharacterMetadata>();
		// Dictionary.Add throws on a repeated key, so two character assets with the same id make
		// construction fail.
		foreach (CharacterMetadata c in Resources.LoadAll("Characters", typeof(CharacterMetadata))) {
			_characters.Add(c.id, c);
		}
		_cageItems = new Dictionary<string, Dictionary<string, CageItemMetadata>>();
		foreach (CageItemMetadata g in Resources.LoadAll("Cage Items", typeof(CageItemMetadata))) {
			// SetDefault is given a factory for an empty inner dictionary, and each item is added
			// under its type by id. The same id may appear under two types, but a repeat within
			// one type throws.
			_cageItems.SetDefault(g.type, () => new Dictionary<string, CageItemMetadata>()).Add(g.id, g);
		}
		_fieldItems = new Dictionary<string, FieldItemMetadata>();
		foreach (FieldItemMetadata item in Resources.LoadAll("Field Items", typeof(FieldItemMetadata))) {
			_fieldItems.Add(item.id, item);
		}
		_fieldProducts = new Dictionary<string, FieldProductMetadata>();
		foreach (FieldProductMetadata product in Resources.LoadAll("Field Products", typeof(FieldProductMetadata))) {
			_fieldProducts.Add(product.id, product);
		}
	}

	/// <summary>
	/// Settings for level-related data.
	/// </summary>
	public virtual LevelSettings levelSettings { get { return new LevelSettings(); } }

	/// <summary>
	/// Settings for countable-item-related data.
	/// </summary>
	public virtual CountableItemsSettings countableItemsSettings { get { return new CountableItemsSettings(); } }

	/// <summary>
	/// Settings for cage-item-related data.
	/// </summary>
	public virtual CageItemsSettings cageItemsSettings { get { return new CageItemsSettings(); } }

	/// <summary>
	/// Settings for field-related data.
	/// </summary>
	public virtual FieldSettings fieldSettings { get { return new FieldSettings(); } }

	/// <summary>
	/// Settings for login-bonus-related data.
	/// </summary>
	public virtual LoginBonusSettings loginBonusSettings { get { return new LoginBonusSettings(); } }

	/// <summary>
	/// Settings for asset path.
	/// </summary>
	public virtual AssetPathsSettings assetPathsSettings { get { return new AssetPathsSettings(); } }

	/// <summary>
	/// Settings for IAP.
	/// </summary>
	public virtual IAPSettings iapSettings { get { return new IAPSettings(); } }

	/// <summary>
	/// These return the dictionaries built in the constructor rather than copies, so a caller that
	/// changes them changes the shared state.
	/// </summary>
	public Dictionary<string, CharacterMetadata> characters { get { return _characters; } }
	public Dictionary<string, Dictionary<string, CageItemMetadata>> cageItems { get { return _cageItems; } }
	public Dictionary<string, FieldItemMetadata> fieldItems { get { return _fieldItems; } }
	public Dictionary<string, FieldProductMetadata> fieldProducts { get { return _fieldProducts; } }

	public virtual string lineStoreURL { get { return null; } }

	public virtual string characterAIClassName { get { return null; } }

	public virtual string defaultCharacter { get { return "Normal"; } }

	public virtual CharacterMetadata GetEvolution(EvolutionRequirements requirements) {
		// OrderBy(c => c) sorts by CharacterMetadata's own comparison. The result is the
		// highest-ordered character whose CanEvolve accepts the requirements, or null when none
		// does.
		return _characters.Values.OrderBy(c => c).LastOrDefault(c => c.CanEvolve(requirements));
	}

	public virtual EvolutionRequirements GetEvolutionRequirements() {
		return null;
	}

	/// <summary>
	/// By default it reports false and leaves both outputs null.
	/// </summary>
	public virtual bool GetAdControllerParameters(out string appName, out string version) {
		appName = null;
		version = null;
		return false;
	}

	public virtual DebugGUI.Control GetDebugGUIControl(string type) {
		return new DebugGUI.Control();
	}
}
