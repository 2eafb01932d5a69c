using UnityEngine;

/// <summary>
/// Lays out a row of wall members centred on this transform along local x.
/// </summary>
public class WallController : MonoBehaviour {
	
	public WallMember memberPrefab;
	private WallMember[] members;
	
	private float padding = 0.4f;
	private int currentMemberNum = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Rebuilds the wall from scratch; num of zero leaves an empty wall and destroys any previous
	/// members.
	/// </summary>
	public void ChangeMemberNum(int num){
		if(members!=null){
			for(int i = 0; i < currentMemberNum; i++){
				GameObject.Destroy(members[i].gameObject);
			}
		}
		
		this.members = new WallMember[num];
		this.currentMemberNum = num;
		
		float length = memberPrefab.collider.bounds.size.z;
		// Starts at minus half the total span so the row is centred, e.g. 3 members one unit wide
		// with padding 0.4 start at x = -1.4.
		Vector3 memberPos = new Vector3(-(this.currentMemberNum - 1) * (length + this.padding) / 2, 0.0f, 0.0f);
		
		for(int i = 0; i < num; i++){
			var m = Instantiate(memberPrefab) as WallMember;
			m.transform.parent = this.transform;
				
			m.name = "WallMember " + i;
			m.transform.localPosition = memberPos;
				
			members[i] = m;
			memberPos.x += length + this.padding;
		}
	}
}
