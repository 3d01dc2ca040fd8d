/*
 * Serializable wrapper holding a list of ItemSet entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MARKETList {
	public List<ItemSet> list;
}
