using UnityEngine;

/// <summary>
/// Holds one glyph cell and its transparent margins, which are measured once.
/// </summary>
public class SpriteCharacter {
    public Texture2D texture;
    public int whiteSpaceLeft = -1;
    public int whiteSpaceRight = -1;

    public SpriteCharacter(Texture2D t) {
        int i = 0;
        int j = 0;
        while (i < t.width) {
            for (j = 0; j < t.height; j++) {
                if (t.GetPixel(i, j).a != 0) {
                    // The first column with any non-transparent pixel sets the left margin. A
                    // glyph touching column 0 gets 0.
                    this.whiteSpaceLeft = Mathf.Max(i - 1, 0); //keep 1px empty for some reason
                }
            }
            i++;
            if (this.whiteSpaceLeft != -1)
                break;
        }

        // A fully transparent cell ends with a left margin of 0.
        if (this.whiteSpaceLeft == -1)
            this.whiteSpaceLeft = 0;

        // Scans the columns after the first opaque one, up to the last column of the cell. i ends
        // one past the last column with any opaque pixel.
        for (int k = i; k < t.width; k++) {
            for (j = 0; j < t.height; j++) {
                if (t.GetPixel(k, j).a > 0)
                    i = k + 1;
            }
        }

        // Example: 32 px wide and the scan stops at i=28, so the right margin is 4.
        this.whiteSpaceRight = t.width - i;

        this.texture = t;
    }
}
