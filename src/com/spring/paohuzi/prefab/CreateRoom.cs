/*
 * On Start, restores the room-creation options from the values held in MyTools. Each stored count
 * is used as an index to switch on one toggle in its list, so it must lie inside that list, and
 * the three-first toggle copies its flag.
 */
using com.spring.garnotix.units;
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
	public class CreateRoom : MonoBehaviour
	{
		public List<UIToggle> roomCountList = new List<UIToggle>();
        public List<UIToggle> cardCountList = new List<UIToggle>();
        public List<UIToggle> bombCountList = new List<UIToggle>();
		public UIToggle toggleThree = new UIToggle();
		void Start()
		{

			UIToggle toggle = roomCountList[MyTools.roomCount];
			toggle.value = true;
            toggle = cardCountList[MyTools.cardCount];
            toggle.value = true;
            toggle = bombCountList[MyTools.bombCount];
            toggle.value = true;


            toggleThree.value = MyTools.threeFirst;


        }
	}
}
