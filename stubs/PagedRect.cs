// Stand-in for the paging control of the level lists (UI.Pagination.PagedRect), a bought UI package:
// pages, its own arrow buttons and the automatic move to the next page.
using UnityEngine;

namespace UI.Pagination {
	public class PagedRect : MonoBehaviour {
		public bool AutomaticallyMoveToNextPage;
		public float DelayBetweenPages = 0.5f;
		public int NumberOfPages = 1;

		/// <summary>From 1.</summary>
		public int CurrentPage = 1;

		float automaticTime;
		int automaticMoves;

		void Update () {
			if (!AutomaticallyMoveToNextPage) {
				automaticTime = 0;
				automaticMoves = 0;
				return;
			}
			automaticTime += Time.deltaTime;
			if (automaticTime >= (automaticMoves + 1) * DelayBetweenPages) {
				automaticMoves++;
				NextPage ();
			}
		}

		/// <summary>Back to page 1 after the last.</summary>
		public void NextPage () {
			CurrentPage = CurrentPage % NumberOfPages + 1;
		}

		public void PreviousPage () {
			if (CurrentPage > 1)
				CurrentPage--;
		}
	}
}
