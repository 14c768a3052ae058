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
                    // glyph touching column 0 gets -1.
                    this.whiteSpaceLeft = i - 1; //keep 1px empty for some reason
                }
            }
            i++;
            if (this.whiteSpaceLeft != -1)
                break;
        }

        // A fully transparent cell ends with a left margin of 0.
        if (this.whiteSpaceLeft == -1)
            this.whiteSpaceLeft = 0;

        // Scans rightward from the column after the first opaque one. On an opaque pixel it moves
        // one column right and rechecks the same row.
        for (j = 0; j < t.height; j++) {
            if (t.GetPixel(i, j).a > 0) {
                j -= 1;
                i++;
            }
        }

        // Example: 32 px wide and the scan stops at i=28, so the right margin is 4.
        this.whiteSpaceRight = t.width - i;

        this.texture = t;
    }
}
