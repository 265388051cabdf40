/*
 * Builds the on-screen touch controls as tagged planes carrying a GameTouchButton, which records
 * its control type and its GameObject name. The controller later raycasts against these planes and
 * matches hit colliders by tag and by that name. getPosition places the four arrow buttons along
 * the bottom, mirrored left and right. The look-around and view-level types are handed to
 * GameTouchButtonClear instead.
 */
using UnityEngine;

public class GameTouchButton : MonoBehaviour
{
    /// <summary>
    /// Every button plane carries this tag, and the controller accepts a hit only on colliders with
    /// this tag. Unity requires the tag to be defined in the project.
    /// </summary>
    public const string BUTTON_TAG = "GameButton";
    private GameTouchType _type;
    private string _name;

    /// <summary>
    /// Look-around and view-level become full-screen invisible planes; the others are 150-unit
    /// square planes.
    /// </summary>
    public static GameTouchButton getButton (GameTouchType type)
    {
        if (type == GameTouchType.LookAround || type == GameTouchType.ViewLevel)
        {
            return GameTouchButtonClear.getButtonClear(type, getPosition(type));
        }
        
        float width = 150;
        GameObject go = PlaneBase.createPlane (type + "Button",
            null, width, width, getPosition(type), UIBase.getBaseRotation(), true);
        
        go.tag = BUTTON_TAG;
        GameTouchButton button = go.AddComponent<GameTouchButton>();
        button.initialize(type);

        return button;
    }
    
    private static Vector3 getPosition (GameTouchType type)
    {
        // Half the screen width minus a pixel offset, divided by 100. For example, with a 1920
        // width RotateLeft gets x = -(960-120)/100 = -8.4, RotateRight -6.5, JumpForward 6.5 and
        // MoveForward 8.4.
        Vector2 screen = DeviceResolution.getScreenInWorldPixels();
        float x = 0;
        // The y and z values are shared by the four arrow buttons. LookAround and ViewLevel return
        // their own vectors before reaching the end.
        float y = 80;
        float z = -3.55f;

        if (type == GameTouchType.RotateLeft)
        {
            x = -(screen.x / 2f - 120);
            x = x / 100f;
        }
        else if (type == GameTouchType.RotateRight)
        {
            x = -(screen.x / 2f - 310);
            x = x / 100f;
        }
        else if (type == GameTouchType.JumpForward)
        {
            x = screen.x / 2f - 310;
            x = x / 100f;
        }
        else if (type == GameTouchType.MoveForward)
        {
            x = screen.x / 2f - 120;
            x = x / 100f;
        }
        else if (type == GameTouchType.LookAround)
        {
            return new Vector3(0f, 70f, 0f);
        }
        else if (type == GameTouchType.ViewLevel)
        {
            // Sits at the ViewLevel UI group's position, raised by 70 on y.
            return UIGroups.getUIGroupPosition(UIGroupType.ViewLevel) + new Vector3(0f, 70f, 0f);
        }
        else
        {
            // An unknown type is logged and falls through to (0, 80, -3.55).
            SLog.logError("GameTouchButton.getPosition(): unknown GameTouchType type == " + type);
        }

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Maps the four arrow types to texture resource paths. Any other type logs an error and yields
    /// null.
    /// </summary>
    private static string getTextureName (GameTouchType type)
    {
        if (type == GameTouchType.RotateLeft)
        {
            return "Textures/Arrows/arrow_left";
        }
        else if (type == GameTouchType.RotateRight)
        {
            return "Textures/Arrows/arrow_right";
        }
        else if (type == GameTouchType.JumpForward)
        {
            return "Textures/Arrows/arrow_jump";
        }
        else if (type == GameTouchType.MoveForward)
        {
            return "Textures/Arrows/arrow_up";
        }
        else
        {
            SLog.logError("GameTouchButton.getTextureName(): unknown GameTouchType type == " + type);
        }
        return null;
    }

    public void initialize(GameTouchType type)
    {
        _type = type;
        // Caches the GameObject's name at this moment, so a later rename is not seen by getName or
        // by the controller's name match.
        _name = this.name;
    }

    public GameTouchType getTouchType()
    {
        return _type;
    }

    public string getName()
    {
        return _name;
    }
}
