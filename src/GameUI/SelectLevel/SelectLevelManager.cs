/*
 * Holds the level-select pages and categories and pushes the current category's image and name
 * into every page.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using System;
namespace GameUI.SelectLevel
{
	public class SelectLevelManager : MonoBehaviour {

		[SerializeField]
		private List<SelectLevelPage> selectLevelPage;
		[SerializeField]
		private List<Category> category = new List<Category>();

		/// <summary>
		/// Nothing assigns this, so pages get a blank default Category.
		/// </summary>
		private Category currentCategory = new Category();

		private void ShowData(){}
		public void ChangePage(){}
		public void ChangeCategory(){
			// Each page gets the same sprite and name; with an empty selectLevelPage list nothing
			// happens.
			selectLevelPage.ForEach( (SelectLevelPage a)=>{
				a.ImageButtons = currentCategory.categoryImage;
				a.NameCategory = currentCategory.categoryName;
			});
		}
	}
	[System.Serializable]
	public class Category{
		public Sprite categoryImage;
		public int catagoryID;		
		public string categoryName = string.Empty;
	}
}
