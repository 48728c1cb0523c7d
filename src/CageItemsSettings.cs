/*
 * Names the background cage item type. defaultBackgroundId asks DefaultId for that type, which
 * throws unless a subclass overrides it.
 */
using System;

public class CageItemsSettings {

	public virtual string backgroundType { get { return "Background"; } }
	public virtual string defaultBackgroundId { get { return DefaultId(backgroundType); } }

	public virtual string DefaultId(string type) {
		throw new InvalidOperationException(string.Format("No default cage item for type `{0}'!", type));
	}
}
