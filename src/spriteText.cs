using UnityEngine;
using System;

/// <summary>
/// Sprite-based Text renderer. Works kinda like a bitmap font, but with sprite.
///
/// It supports white space auto-cropping.
/// </summary>
public class SpriteText : MonoBehaviour {
	public Texture2D sprite;                            //texture to build character sprites out of. Must be properly formatted.
	/// <summary>
	/// The position of a character in this string is the index of its cell, counted row by row from
	/// the top-left.
	/// </summary>
	public string usableLetters = "1234";               //Symbols that it should interpret as characters and not whitespace. First character is for "empty"/unknown. Remainder of sprites in texture without letters or with whitespace should be ignored.
	public int spriteCols = 1;                          //number of columns in texture (excluding unusable)
	public int spriteRows = 1;                          //number of rows in texture (excluding unusable)
	public int fontSpacing;				//	intra-character white space to add, if any. Font hack since it doesn't calculate kerning.
	public int spaceSpacing;			//	how much space emulates <space> character.
	public float lineHeight = 1;                        //line Height.
	public Vector2 position = new Vector2(0, 0);        //base position for text
	public float customScale = 1; 						//scale factor. Expected not to affect positions. Mostly for future use. Handles GUIElements.
	public TextAlign textAlign;
	

	public enum TextAlign {left,right,center};
    private SpriteCharacter[] textures;
	public SpriteCharacter dd1,dd2;
	public GUITexture gg1,gg2;
	private string _text = string.Empty;
    private GUITexture[] outputs = new GUITexture[0];
    private int spriteWidth = -1;
    private int spriteHeight = -1;
    private Vector2 pointer = new Vector2(0,0);      //Last cursor pointer for GUI element placing



    //Initialize on awake.
    public void Awake() {
        // Removes only this component, not its GameObject.
        if (sprite == null) {   //No sprite. No reason to exist...
            Destroy(this);
            return;
        }
        CreatePieces();
        // Zero scale on the parent means the children place their glyphs by pixelInset alone.
        transform.localScale = Vector3.zero;
    }

    //Replaces local texture with cropped characters and populates array of them.
    private void CreatePieces() {
        int picturesCount = spriteCols * spriteRows;
        // Throws if there are more usable letters than grid cells. Extra cells are allowed.
        if (usableLetters.Length > picturesCount)
            throw new InvalidOperationException("Text sprite doesn't have enough stuff. There are " + usableLetters.Length + "pcs of usable letters and sprite has only " + picturesCount + "pcs of letters.");

        textures = new SpriteCharacter[picturesCount];
        int totalW = sprite.width;
        int totalH = sprite.height;
        // Integer division drops leftover pixels. Example: 130 px over 4 columns gives 32 px
        // cells, and the last 2 px are unused.
        this.spriteWidth = Mathf.FloorToInt(totalW / this.spriteCols);
        this.spriteHeight = Mathf.FloorToInt(totalH / this.spriteRows);

        int textureNumber = 0;
        for (int j = 0; j < spriteRows; j++) {
            for (int i = 0; i < spriteCols; i++) {
                var mapTexture = new Texture2D(spriteWidth, spriteHeight, TextureFormat.ARGB32, false);
                // GetPixels counts rows from the bottom, so row j starts at totalH minus (j+1)
                // cell heights.
                Color[] pix = sprite.GetPixels((spriteWidth * i), (totalH - spriteHeight * (j + 1)), spriteWidth, spriteHeight);
                mapTexture.SetPixels(pix);
                mapTexture.Apply(true);
                textures[textureNumber] = new SpriteCharacter(mapTexture); //New character. Do other things on it later.
                textureNumber++;
            }
        }
    }


  public string text {
	set {
		var newVal = value;
		this._text = newVal;
        //Set cursor
        this.pointer = new Vector2(this.position.x, this.position.y);

        //Dynamically resize visible list
        if (newVal.Length > this.outputs.Length) {
            // The cache only grows. Slots past the text length are blanked by SetCharacter.
            RebuildTextRenderCache(newVal.Length);
        }


        //Write character by character.
        //2 Options: left or right writing.

        int i = 0; //start character

        switch (this.textAlign) {
            case TextAlign.left:
                for (i = 0; i < this.outputs.Length; i++) {
                    this.SetCharacter(newVal, i);
                }
                break;
            case TextAlign.right:
            case TextAlign.center:
                // Right and center lay text out backwards from the end, so the pointer moves
                // leftward.
                for (i = this.outputs.Length - 1; i >= 0; i--) {
                    this.SetCharacter(newVal, i);
                }
                break;
        }

		//set center align.
		//we calculate if there is more empty characters space in
		//left or right side, then we are going to redirect pieces of text line accordingly.
		if(this.textAlign == TextAlign.center)
		{
			// Walks the lines from the last one back. Each line is shifted right by half its
			// width, measured between its first and last glyph.
			int from = newVal.Length - 1;
			for (i = newVal.Length - 1; i >= 0; i--) {
				if(newVal[i] == '\n' || i == 0){
					// Setting i to -1 makes the range include index 0, and it also ends the outer
					// loop.
					if(i == 0)
						i--;
					// The width comes from insets already placed, so it is only valid after the
					// layout loop above has run.
					int width = this.GetTextWidth(from, i + 1);
					for(int j = from; j > i; j--){
						this.outputs[this.outputs.Length - 1 - j].pixelInset = new Rect(this.outputs[this.outputs.Length - 1 - j].pixelInset.x + width/2, this.outputs[this.outputs.Length - 1 - j].pixelInset.y, this.outputs[this.outputs.Length - 1 - j].pixelInset.width, this.outputs[this.outputs.Length - 1 - j].pixelInset.height);
					}
					from = i - 1;
				}
			}
		}
		
	}
    get { return this._text; }
}

    /// <summary>
    /// The indices are into _text. Outputs are stored in reverse, so a character's slot is
    /// Length-1-index.
    /// </summary>
    private int GetTextWidth(int from, int to) {
        // Characters not in usableLetters at either end of the line, such as a space or a line
        // break, are left out, so both ends are glyphs. An empty line counts as one cell.
        while (from > to && usableLetters.IndexOf(this._text[from]) == -1) from--;
        while (to < from && usableLetters.IndexOf(this._text[to]) == -1) to++;
        if (from <= to)
            return this.spriteWidth;
        else {
            var txtAIndex = usableLetters.IndexOf(this._text[from]);
            var txtA = this.textures[txtAIndex];
            dd1=txtA;
            var txtBIndex = usableLetters.IndexOf(this._text[to]);
            var txtB = this.textures[txtBIndex];
            dd2=txtB;
            return (int)(this.outputs[this.outputs.Length - 1 - from].pixelInset.x + this.outputs[this.outputs.Length - 1 - from].pixelInset.width - txtB.whiteSpaceRight - (this.outputs[this.outputs.Length - 1 - to].pixelInset.x + txtA.whiteSpaceLeft));
        }
    }

    /// <summary>
    /// Updates or adds new character to current output instance.
    /// </summary>
    /// <param name="val">Source</param>
    /// <param name="charNum">character string number</param>
    private void SetCharacter(string val, int charNum) {
        SpriteCharacter texture = null;
        // Right and center fill the output array from the end, so array order is always reading
        // order.
        int actualOutLetter = this.textAlign == TextAlign.left ? charNum : this.outputs.Length - 1 - charNum;

        if (charNum < val.Length) {
            char currChar = val[charNum];

            int charInArrayNum = usableLetters.IndexOf(currChar);
            if (charInArrayNum > -1) {
                texture = this.textures[charInArrayNum];
            }
            else if (currChar == '\n') {
                // In reverse order a newline moves up a line, not down, because earlier lines are
                // placed afterwards.
                this.pointer.y -= this.textAlign == TextAlign.left ? this.spriteHeight * this.lineHeight : -(this.spriteHeight * this.lineHeight);
                this.pointer.x = this.position.x;
                this.outputs[actualOutLetter].texture = null;
                return;
            }
        }
        else {
            this.outputs[actualOutLetter].texture = null;
            return;
        }

        this.outputs[actualOutLetter].texture = texture != null ? texture.texture : null;

        //sprite-based whitespace/space or undefined character
        if (texture == null) {
            // Unknown characters and spaces advance by a full cell plus spaceSpacing.
            this.pointer.x += this.textAlign == TextAlign.left ? this.spriteWidth + this.spaceSpacing : -this.spriteWidth - this.spaceSpacing;
            return;
        }

        Rect rect;
        //insert character at place
        if (this.textAlign == TextAlign.left) {
            rect = new Rect(this.pointer.x + (this.fontSpacing - texture.whiteSpaceLeft) * this.customScale,
                            this.pointer.y,
                            this.spriteWidth * this.customScale,
                            this.spriteHeight * this.customScale);
        }
        else {
            // Right-aligned glyphs hang to the left of the pointer, trimmed by the glyph's right
            // whitespace.
            rect = new Rect(this.pointer.x - (this.spriteWidth - (this.fontSpacing + texture.whiteSpaceRight)) * this.customScale,
                            this.pointer.y,
                            this.spriteWidth * this.customScale,
                            this.spriteHeight * this.customScale);
        }


        this.outputs[actualOutLetter].pixelInset = rect;

        //Update cursor for horizontal fitting sizes
        this.pointer.x = this.textAlign == TextAlign.left ? rect.x + (this.spriteWidth - texture.whiteSpaceRight) * this.customScale :
               rect.x + texture.whiteSpaceLeft * this.customScale;
    }

    //Extends buffer when needed
    private void RebuildTextRenderCache(int textLength) {
        //Destroy old stuff.
        if (this.outputs.Length > 0) {
            for (int i = 0; i < this.outputs.Length; i++) {
                // Removes the holder GameObjects with their GUITexture components.
                DestroyImmediate(this.outputs[i].gameObject);
            }
        }
        this.outputs = new GUITexture[textLength];
        //Create empty holders in advance
        for (int i = 0; i < textLength; i++) {
            var gui = new GameObject();
            gui.name = "Dynamic Character" + i;
            gui.transform.parent = this.transform;
            gui.transform.localPosition = this.transform.localPosition;
            this.outputs[i] = gui.AddComponent<GUITexture>();
        }
    }
}
