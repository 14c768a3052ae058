using UnityEngine;

/// <summary>
/// Shows the tutorial pages one at a time. The next and previous buttons call gotoNextPage and
/// gotoPreviousPage, and are shown only where a page lies that way.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public GameObject[] pages = new GameObject[0];

	private int currentPage = 0;

	void Start ()
	{
		showPage(0);
	}

	public void gotoNextPage()
	{
		if (currentPage < pages.Length - 1)
		{
			showPage(currentPage + 1);
		}
	}

	public void gotoPreviousPage()
	{
		if (currentPage > 0)
		{
			showPage(currentPage - 1);
		}
	}

	/// <summary>
	/// Activates only the given page. The buttons read their static flags every frame.
	/// </summary>
	void showPage(int page)
	{
		currentPage = page;
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == currentPage);
		}

		NextButtonPage.showButton = currentPage < pages.Length - 1;
		PrevButtonPage.showButton = currentPage > 0;
	}
}
