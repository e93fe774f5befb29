/*
 * A screen-space GUIText label that follows a world Transform, outlined by eight copies of a
 * border label offset one pixel in each direction. The constructor loads the label and outline and
 * parents the outline to the label. Update must be called each frame: it projects the target,
 * smooths the position, and shows the label only near the host player's craft.
 */
using UnityEngine;

public class ObjectText
{
    /// <summary>
    /// The number of outline copies; the switch in Update gives one offset to each index from 0 to
    /// 7.
    /// </summary>
    readonly private int BORDER_SIZE = 8;
    private GameObject mTextGameObject;
    private GUIText mTextComponent;

    private GameObject[] mTextBorderGameObject;
    private GUIText[] mTextBorderComponent;
    
    private Transform mTarget;
    private Vector2 mOffset = Vector2.zero;

    private bool mIsShow = true;
    private Vector3 mCurrentPos = Vector3.zero;

    public  ObjectText( string path , string borderPath)
    {
        // id 对应的物体显示文字
        mTextGameObject =  ObjectLoader.LoadGameObject(path);
        // If the label fails to load, every field stays null and SetText and Update do nothing.
        if (!mTextGameObject)
            return;
        // The label is set to z 1 and the outline copies to z 0, so the two are layered apart.
        mTextGameObject.transform.position = new Vector3( mTextGameObject.transform.position.x , 
                                                mTextGameObject.transform.position.y , 1.0f );

        mTextComponent = (GUIText)mTextGameObject.GetComponent(typeof (GUIText));

        // 黑边
        mTextBorderGameObject = null;
        mTextBorderComponent = null;

        GameObject src = ObjectLoader.LoadGameObject( borderPath );
        if( src )
        {
            mTextBorderGameObject = new GameObject[BORDER_SIZE];
            mTextBorderComponent = new GUIText[BORDER_SIZE];

            // The loaded border object is used as copy 0, and the other seven are Instantiate
            // clones of it.
            mTextBorderGameObject[0] = src;

            mTextBorderGameObject[0].transform.position = new Vector3( mTextBorderGameObject[0].transform.position.x ,
                                                            mTextBorderGameObject[0].transform.position.y , 0 );
            mTextBorderComponent[0] = (GUIText)mTextBorderGameObject[0].GetComponent(typeof (GUIText));

            for ( int i = 1 ; i < BORDER_SIZE ; i ++)
            {
                mTextBorderGameObject[i] = Object.Instantiate( src ) as GameObject;

                mTextBorderGameObject[i].transform.position = new Vector3( mTextBorderGameObject[i].transform.position.x ,
                                                                mTextBorderGameObject[i].transform.position.y , 0 );
                mTextBorderComponent[i] = (GUIText)mTextBorderGameObject[i].GetComponent(typeof (GUIText));
            }
        }

        if (mTextBorderGameObject == null)
            return;

        // Parenting to the label means SetActiveRecursively on the label hides or shows the
        // outline with it.
        for ( int i = 0 ; i < BORDER_SIZE ; i ++)
            mTextBorderGameObject[i].transform.parent = mTextGameObject.transform;        
    }

    public virtual void SetTarget(Transform target , Vector2 offset )
    {
        mTarget = target;
        mOffset = offset;
    }

    public virtual void SetText( string str )
    {
        if (mTextGameObject == null || mTextComponent == null)
            return;

        mTextComponent.text = str;

        if (mTextBorderComponent == null)
            return;

        for ( int i = 0 ; i < BORDER_SIZE ; i ++)
            mTextBorderComponent[i].text = str;
    }

    private Vector3 SmoothPos( Vector3 pos )
    {
        // t is deltaTime times 8, so at 60 frames per second about 0.133 of the remaining gap is
        // closed each frame. Lerp clamps t to 1, so at a deltaTime of 0.125 or more the position
        // jumps straight to the target.
        mCurrentPos = Vector3.Lerp(mCurrentPos, pos, Time.deltaTime * 8.0f);

        return mCurrentPos;
    }
    
    public virtual void Update()
    {
        if (mTextGameObject == null || mTextComponent == null || mTarget == null)
            return;

        // WorldToScreenPoint gives pixel x and y, and z as the depth in front of the camera. A
        // negative z means the target is behind it.
        Vector3 pos = Camera.main.WorldToScreenPoint(mTarget.position);
        pos = SmoothPos( pos );

        if (!mIsShow)
        {
            if (mTextGameObject.active)
                mTextGameObject.SetActiveRecursively(false);
        }
        else
        {
            bool isActive = false;
            Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
            if ( player != null )
            {
                // Visible only when the target is under 50 world units from the host player's
                // craft and in front of the camera. With no host player, isActive stays false and
                // no position is set.
                isActive = (mTarget.position - player.GetPlayerCraft().GetPosition()).magnitude < 50.0f && pos.z >= 0;
                if (isActive != mTextGameObject.active)
                {
                    if( isActive  )
                    {
                        // On becoming visible, the smoothed position is snapped to the real screen
                        // point, so the label does not slide in from where it was last hidden.
                        mCurrentPos =  Camera.main.WorldToScreenPoint(mTarget.position);
                        pos = mCurrentPos;
                    }

                    mTextGameObject.SetActiveRecursively( isActive );
                }
            }


            if (isActive)
            {
                Vector2 pixelOffset = mOffset + new Vector2(pos.x, pos.y);
                mTextComponent.pixelOffset = pixelOffset;

                if (mTextBorderComponent == null)
                    return;

                Vector2 temp = new Vector2();
                // Cases 0 to 3 shift one pixel straight down, up, left and right; cases 4 to 7
                // shift diagonally. For example, an offset of (100, 50) gives (101, 51) for case
                // 4.
                for (int i = 0; i < BORDER_SIZE; i++)
                {
                    temp = pixelOffset;
                    switch (i)
                    {
                        case 0:
                            temp.y -= 1;
                            break;
                        case 1:
                            temp.y += 1;
                            break;
                        case 2:
                            temp.x -= 1;
                            break;
                        case 3:
                            temp.x += 1;
                            break;
                        case 4:
                            temp.x += 1;
                            temp.y += 1;
                            break;
                        case 5:
                            temp.x += 1;
                            temp.y -= 1;
                            break;
                        case 6:
                            temp.x -= 1;
                            temp.y += 1;
                            break;
                        case 7:
                            temp.x -= 1;
                            temp.y -= 1;
                            break;
                    }
                    mTextBorderComponent[i].pixelOffset = temp;
                }
            }
        }
    }

    public virtual void Show(bool on)
    {
        if(mTextGameObject == null)
            return;

        // Update reads this flag each frame and deactivates the label while it is false.
        mIsShow = on;
    }
}
