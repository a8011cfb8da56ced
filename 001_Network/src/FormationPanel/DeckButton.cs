/*
 * Holds references to a deck object and a comment object, and its Awake does nothing.
 */
using UnityEngine;

namespace FormationPanel
{
	public class DeckButton : MonoBehaviour {
		public GameObject eDeck;
		public GameObject eComment;

		void Awake()
		{

		}
	}
}
