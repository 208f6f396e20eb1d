// Unity engine stand-in: Dropdown. Its options come from the editor and no scene here gives it any;
// as in Unity at play time, setting the value of a dropdown without options does nothing. No list
// is shown here.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public DropdownEvent onValueChanged => m_OnValueChanged;

        public int value
        {
            set { }
        }
    }
}
