// Stand-in for iTween, the tweening library: MoveTo moves an object along a path over a time,
// linearly and frame by frame, then sends its oncomplete message; DrawPath draws it with Gizmos.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	Vector3[] m_Path;
	float m_Time, m_Elapsed;
	string m_OnComplete;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.m_Path = (Vector3[])args["path"];
		tween.m_Time = System.Convert.ToSingle(args["time"]);
		tween.m_OnComplete = (string)args["oncomplete"];
	}

	public static void DrawPath(Vector3[] path) {
		for (int i = 1; i < path.Length; i++) Gizmos.DrawLine(path[i - 1], path[i]);
	}

	/// <summary>Each leg of the path takes an equal share of the time.</summary>
	void Update() {
		m_Elapsed += Time.deltaTime;
		float progress = System.Math.Min(1f, m_Elapsed / m_Time) * (m_Path.Length - 1);
		int leg = System.Math.Min((int)progress, m_Path.Length - 2);
		transform.position = Vector3.Lerp(m_Path[leg], m_Path[leg + 1], progress - leg);
		if (m_Elapsed < m_Time) return;
		Destroy(this);
		if (m_OnComplete != null) gameObject.SendMessage(m_OnComplete);
	}
}
