/*
 * Shows all characters, sorted by number, as a pager over a fixed grid of cells made once in
 * Awake. Populate fills or hides cells for the current page. The previous and next buttons change
 * the page, refresh their own visibility and fill again. The page index is static, so it persists
 * across screen visits until ResetCurrentPage clears it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterCollectionView : MonoBehaviour
{
	public CharacterCollectionViewItem itemPrefab;
	public int wCount;
	public int hCount;
	public Vector3 spacing;
	public GameObject previousButton;
	public GameObject nextButton;
	
	public Transform itemButtonsLocator;
	private List<CharacterMetadata> _allCharacters;
	private CharacterCollectionViewItem[,] _items;
	
	/// <summary>
	/// Shared by all instances; it is only reset from outside through ResetCurrentPage.
	/// </summary>
	private static int currentPage = 0;
	
	private int itemsPerPage
	{
		get { return wCount * hCount; }
	}
	
	private bool hasNextPage
	{
		// Float division rounds up in effect. With 10 characters and 4 per page, 2.5 > 1 and 2.5 >
		// 2 hold, but 2.5 > 3 does not, so there are pages 0 to 2.
		get { return ((float)_allCharacters.Count / (float)itemsPerPage) > (currentPage + 1); }
	}
	
	private bool hasPreviousPage
	{
		get { return currentPage > 0; }
	}
	
	public static void ResetCurrentPage()
	{
		currentPage = 0;
	}
	
	public void Back()
	{
		ScreenManager.finder.cached.GoToCage();
	}
	
	public void PreviousPressed()
	{
		currentPage--;
		RefreshPreviousAndNextButtons();
		Populate();
	}
	
	public void NextPressed()
	{
		currentPage++;
		RefreshPreviousAndNextButtons();
		Populate();
	}
	
	private void Awake()
	{
		AppSettings appSettings = AppSettingsManager.cachedSettings;
		_allCharacters = new List<CharacterMetadata>(
			appSettings.characters.Values.OrderBy(c => c.number)
		);
		// Indexed [column, row]; v runs over wCount columns despite its name.
		_items = new CharacterCollectionViewItem[wCount, hCount];
		
		for(int h = 0; h < hCount; h++)
		{
			for(int v = 0; v < wCount; v++)
			{
				var item = (CharacterCollectionViewItem)Instantiate(itemPrefab);			
				item.transform.parent = itemButtonsLocator;
				item.transform.localPosition = Vector3.Scale(spacing, new Vector2(v, h));
				item.transform.localScale = Vector3.one;
				item.clicked += OnCharacterClicked;		
				
				_items[v, h] = item;
			}
		}
		
		// Uses the static page, so a returning view restores its buttons for the page it was on.
		RefreshPreviousAndNextButtons();
	}
	
	private void Start()
	{
		Populate();
	}
	
	private void Populate()
	{
		// The first character on this page; with 4 per page, page 2 starts at index 8.
		int i = currentPage * itemsPerPage;
		for(int h = 0; h < hCount; h++)
		{
			for(int v = 0; v < wCount; v++)
			{
				var item = _items[v, h];
				if(i < _allCharacters.Count)
				{
					item.gameObject.SetActive(true);
					item.Show(_allCharacters[i]);
				}
				else
				{
					item.gameObject.SetActive(false);
				}
				i++;
			}
		}
	}
	
	private void OnCharacterClicked(object sender, System.EventArgs e)
	{
		var character = ((CharacterCollectionViewItem)sender).character;
		// Moves to the detail screen and hands it the clicked character.
		var screenState = ScreenManager.finder.cached.GoTo( "CharacterDetail" );
		var view = screenState.screen.GetComponent<CharacterDetailView>();
		view.Show(character);
	}
	
	private void RefreshPreviousAndNextButtons()
	{
		previousButton.SetActive(hasPreviousPage);
		nextButton.SetActive(hasNextPage);
	}
}
