/*
 * Serializable holder of locked positions and an idiom count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Game{

	[Serializable]
	public class ChageColorData{
		public List<Vector2> lockingArr;
		public int idiomNum;
	}
}
