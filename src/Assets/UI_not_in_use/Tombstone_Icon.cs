/*
 * Shows or hides the _activeIcon object when Activate is called.
 */
using UnityEngine;


using UnityEngine.UI;

public class Tombstone_Icon : MonoBehaviour
{
	[SerializeField]
	GameObject _activeIcon;
	void Start()
    {
        
    }

    void Update()
    {
        
    }

	public void Activate(bool value)
	{
		_activeIcon.SetActive(value);
	}
}
