/*
 * Hooks for loading, dumping and creating field item state; by default they do nothing or return
 * empty values.
 */
using System;
using System.Collections;

public class FieldSettings {

	public virtual void LoadItems(Field field, IList items) {
	}

	public virtual IList DumpItems(Field field) {
		return new ArrayList();
	}

	public virtual FieldItemStatus CreateStatus(FieldItemMetadata metadata, DateTime birthtime) {
		return new FieldItemStatus();
	}
}
