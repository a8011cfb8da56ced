/*
 * Keeps the teacher and disciple state shared between screens in one component that outlives scene
 * loads. Instance creates a GameObject on first use, and Awake registers it, so network callbacks
 * can store results that other screens read later.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteManager : MonoBehaviour {
	public string mReStudiedTime;
	public OtherUser mTeacherUser;
	public int mStudentCount;
	public CheeringHistory mCheeringHistory;
	public List<StudentUser> mStudentUsers;
	public int mStudentGraduateCount;
	public int mStudentTotalCount;
	public SpreadTime mSpreadTime;

	public List<AwardItem> mAwardItems;
	public List<AwardItem> mAwardResults;
	public List<GetItem> mCheerAwardResults;

	public bool m_IsChange;

	private static InviteManager s_instance = null;
	public static InviteManager Instance {
		get {
			if (s_instance == null) {
				GetInstance();
			}
			return s_instance;
		}
	}

	public static InviteManager GetInstance() {
		if (s_instance == null) {
			GameObject go = new GameObject();
			go.AddComponent<InviteManager>();
			go.name = "InviteManager";
		}

		return s_instance;
	}

	/// <summary>
	/// A second copy destroys its own GameObject, so only the first registered instance stays; that
	/// one is kept across scene loads and attached to the common object.
	/// </summary>
	public void Awake() {
		if (s_instance != null) {
			GameObject.Destroy(gameObject);
		} else {
			GameObject.DontDestroyOnLoad(gameObject);
			s_instance = this;
			CommonObject.Instance.Attach(gameObject);
		}
	}
}
