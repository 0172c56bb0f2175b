/*
 * Keeps the first instance's GameObject alive across scene loads and destroys the GameObject of
 * any later instance.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    
    void Start()
    {
        if (m_instance != null && m_instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
    }
    static DontDestroyOnLoad m_instance = null;
}
