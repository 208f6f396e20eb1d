/*
 * Unity component holding an Inspector-assigned wait icon object.
 */
using UnityEngine;

/// <summary>
/// 課金中に表示するローディング
/// </summary>
public class PurchaseLoading : MonoBehaviour {
	#region EdotorParam
	/// <summary>
	/// Null unless set in the Inspector.
	/// </summary>
	[SerializeField] GameObject _waitIcon = null;
	#endregion EdotorParam

	void Start(){
        
	}

	void Update(){
	}
}
