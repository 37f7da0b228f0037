using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card on each object named "piece N". The game managers deal and select it through
/// SendMessage, and read its attributes to find the sets.
/// </summary>
public class CS_Piece : MonoBehaviour
{
    public int shapeType;
    public int shapeColor;
    public int backColor;
    public int shapeCount;

    bool isSelected;

    // info[0] says which attribute (1 shapeType, 2 shapeColor, 3 backColor), info[1] gives its value.
    void Set_Attribute(int[] info)
    {
        if (info[0] == 1)
            shapeType = info[1];
        else if (info[0] == 2)
            shapeColor = info[1];
        else if (info[0] == 3)
            backColor = info[1];
    }

    // backColor, shapeColor, shapeType and shapeCount, in that order.
    void Set_Attributes(int[] info)
    {
        backColor = info[0];
        shapeColor = info[1];
        shapeType = info[2];
        shapeCount = info[3];
    }

    // Shows the newly dealt card, not selected. The card art is not in the project.
    void Set_Piece()
    {
        isSelected = false;
        GetComponent<Image>().color = Color.white;
    }

    // The managers send it once to select the piece and once more to clear it.
    void OnClicked()
    {
        isSelected = !isSelected;
        GetComponent<Image>().color = isSelected ? Color.gray : Color.white;
    }
}
