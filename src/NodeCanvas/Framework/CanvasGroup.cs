using System;
using UnityEngine;
using ParadoxNotion;

namespace NodeCanvas.Framework{

	///Canvas group for grouping nodes in a graph
	[Serializable]
	public class CanvasGroup {
		public string name;
		public Rect rect;
		public Color color;

		public CanvasGroup(){}

        public CanvasGroup(Rect rect, string name) {
			this.rect = rect;
			this.name = name;
		}
	}
}
