/*
 * Inspector-edited data for one office: ID, name, description, image, costs, officeemployee
 * limited to 1 to 21 and officelevel limited to 0 to 3.
 */
using UnityEngine;

[System.Serializable]
public class OfficeData
{
		public int officeID;
		public string officename;
		[TextArea]
		public string officedec;
		public Sprite officeimage;
		[Range(1,21)]
		public int officeemployee=1;
		[Range(0,3)]
		public int officelevel;
		public float officecost;
		public float officemonthly;
		public string officeScene;

	[SerializeField]
	private bool _excludeindemo=false;

}
