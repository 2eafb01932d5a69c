using UnityEngine;

/// <summary>
/// Steps a sprite-sheet texture cell by time, starting at cell column colNumber and row rowNumber.
/// </summary>
public class AnimatedTextureExtendedUV : MonoBehaviour {

	public int rowNumber;
	public int colNumber;
	public int colCount = 4;
	public int rowCount = 4;
	
		
		public int totalCells = 4;
		public int fps = 10;
		private Vector2 offset;

		void Update ()
		{
			SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
		}
		
		void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
			
			// Calculate index
			int index = (int)(Time.time * fps);
			// Repeat when exhausting all cells
			index = index % totalCells;
			
				// Size of every cell	
				float sizeX = 1.0f / colCount;
				// UV size of one cell, e.g. 4 columns give 0.25 width.
				float sizeY = 1.0f / rowCount;
				Vector2 size =  new Vector2(sizeX,sizeY);
				
				// split into horizontal and vertical index
				var uIndex = index % colCount;
				// Cells run left to right, then down rows.
				var vIndex = index / colCount;
				// build offset
				// v coordinate is the bottom of the image in opengl so we need to invert.
				float offsetX = (uIndex +colNumber) * size.x; 
				// Texture v starts at the bottom, so rows count down from the top: row 0 of 4
				// gives offset 0.75.
				float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y; 
				Vector2 offset = new Vector2(offsetX,offsetY);
		
					
				// Changes the shared material, so every renderer using it animates the same.
				renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
				renderer.sharedMaterial.SetTextureScale ("_MainTex", size);
			
		}
}
