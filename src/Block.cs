/*
 * Controls one block in a stacked chain, where each block links to at most one Child through both
 * Child and Unity parenting. Deactivate, Destroy, TopColor, ChildBlockCount and GetLastBlock walk
 * that chain recursively. Awake caches material instances and clones the fitting line, then calls
 * Activate to reset pose and guides. Update spins the block through Movement while Rotation is
 * nonzero. GetDiffer, CheckFitting and GetNearestFittingAngle compare rotations against multiples
 * of fittingAngle to judge and snap fits.
 */
using DG.Tweening;
using UnityEngine;

public class Block : MonoBehaviour
{
    public bool firstBlock;
    public Block Child { get; set; }

    [Range(30, 360)]
    public float fittingAngle = 60;

    [Range(0.1f, 1f)]
    public float fittingScale = 1;

    public BlockStatus currentStatus;

    public GameObject InnerBlock;
    public GameObject OuterBlock;
    public GameObject SizeGuide;
    public GameObject FitGuide;

    public FittingLine fittingLine;

    [System.NonSerialized] public FittingLine fittingLine2;
    public Vector3 DefaultCreatureLocation = Vector3.zero;

    public float Rotation { get; set; }
    [System.NonSerialized] public BlockMovement blockMovement = new BlockMovement();

    // 0.5 -> 2
    [System.NonSerialized] public float RotationRatio = 1;
    [System.NonSerialized] public bool rotationOdd = true;

    private Block target;

    private Sequence seq;

    private Renderer outerRenderer;
    private Renderer innerRenderer;
    private Renderer fitGuideRenderer;
    [System.NonSerialized] public Material topMaterial;
    private Material innerMaterial;
    private Material outerMaterial;
    private Material fitGuideMaterial;

    private Creature _creature;

    private int counter = 0;

    void Awake()
    {
        outerRenderer = OuterBlock.GetComponent<Renderer>();
        innerRenderer = InnerBlock.GetComponent<Renderer>();

        if(FitGuide != null) {
            fitGuideRenderer = FitGuide.GetComponent<Renderer>();
            fitGuideMaterial = fitGuideRenderer.material;
        }

        // A first block has its top material at slot 0 and its outer material at slot 1, and it
        // gets no inner material. Other blocks use the reverse slot order and also tint the inner
        // renderer.
        if(firstBlock) {
            topMaterial = outerRenderer.materials[0];
            outerMaterial = outerRenderer.materials[1];
            innerMaterial = null;
        } else {
            topMaterial = outerRenderer.materials[1];
            outerMaterial = outerRenderer.materials[0];
            innerMaterial = innerRenderer.material;
        }

        if(fittingLine != null) {
            fittingLine.transform.parent = OuterBlock.transform;
            fittingLine.transform.localPosition = new Vector3(0, 0.1f, 0);

            // The clone sits on the same local transform as fittingLine but starts at alpha 0, so
            // only the original shows at first.
            fittingLine2 = Instantiate(fittingLine).GetComponent<FittingLine>();
            fittingLine2.transform.parent = OuterBlock.transform;
            fittingLine2.transform.localPosition = fittingLine.transform.localPosition;
            fittingLine2.transform.localEulerAngles = fittingLine.transform.localEulerAngles;
            fittingLine2.transform.localScale = fittingLine.transform.localScale;
            fittingLine2.alpha = 0;
        }

        Activate();
    }

    void Update()
    {
        // The top texture's tiling only refreshes every fourth frame and follows the x scale. A
        // scale of 0.5 gives a tiling of 1.
        if(counter % 4 == 0) {
            topMaterial.mainTextureScale = new Vector2(transform.localScale.x * 2, transform.localScale.x * 2);
        }
        counter++;

        if(Rotation != 0) {
            Movement(Rotation);
        }
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        currentStatus = BlockStatus.Active;

        // Scale is reset before FitGuideHeight because that setter divides by
        // transform.localScale.y.
        RotationRatio = 1;
        transform.localScale = Vector3.one;
        FitGuideHeight = 3;

        FitGuideAlpha = 0;
        // The integer overload of Random.Range gives a starting yaw from 0 to 359 degrees.
        transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);

        InnerBlock.SetActive(true);

        if(fittingLine != null) {
            fittingLine.transform.localPosition = new Vector3(0, 0.01f, 0);
            fittingLine.alpha = 0;
        }

        counter = 0;
    }

    public void Deactivate()
    {
        // Remove Parent. It's kind of one way.
        if(Parent != null) {
            Parent.Child = null;
        }

        // Deactivate Child Recursively
        if(Child != null) {
            Child.Deactivate();
        }

        currentStatus = BlockStatus.Inactive;
        creature = null;
        transform.parent = null;
        // Kills tweens targeting the transform plus the yoyo sequence, so nothing moves the pooled
        // object while it is inactive.
        DOTween.Kill(transform, false);
        if(seq != null) {
            seq.Kill(false);
            seq = null;
        }
        gameObject.SetActive(false);
    }

    public void Destroy()
    {
        // Children are destroyed depth-first before this object.
        if(Child != null) {
            Child.Destroy();
        }
        Destroy(gameObject);
    }

    public void Movement(float amount)
    {
        if(currentStatus != BlockStatus.Active)
            return;

        // Yaw per frame is amount times deltaTime times movementRatio, plus an unscaled wobble of
        // dynamicRatio times sin(2·time). CCW negates only the first term, and Random multiplies
        // it by rotationOdd.ToOdd(). Any other rotation type leaves the block still.
        switch(blockMovement.blockRotationType) {
        case BlockRotationType.CW:
            transform.Rotate(new Vector3(0, 1, 0), amount * Time.deltaTime * blockMovement.movementRatio +
                blockMovement.dynamicRatio * Mathf.Sin(Time.time * 2));
            break;
        case BlockRotationType.CCW:
            transform.Rotate(new Vector3(0, 1, 0), -amount * Time.deltaTime * blockMovement.movementRatio +
                blockMovement.dynamicRatio * Mathf.Sin(Time.time * 2));
            break;
        case BlockRotationType.Random:
            transform.Rotate(new Vector3(0, 1, 0), amount * rotationOdd.ToOdd() * Time.deltaTime * blockMovement.movementRatio +
                blockMovement.dynamicRatio * Mathf.Sin(Time.time * 2));
            break;
        }
    }

    // Underlying Color doesn't work if it doesn't have child(Inner Block)
    public Block ApplyBlockSkin(BlockSkinItemData blockSkinItem)
    {
        if(topMaterial != null) {
            topMaterial.SetTexture("_MainTex", blockSkinItem.top.multiplyTexture);
            topMaterial.SetTexture("_MatCap", blockSkinItem.top.matcapTexture);
        }
        if(outerMaterial != null) {
            outerMaterial.SetTexture("_MainTex", blockSkinItem.outer.multiplyTexture);
            outerMaterial.SetTexture("_MatCap", blockSkinItem.outer.matcapTexture);
        }
        if(innerMaterial != null) {
            innerMaterial.SetTexture("_MainTex", blockSkinItem.inner.multiplyTexture);
            innerMaterial.SetTexture("_MatCap", blockSkinItem.inner.matcapTexture);
        }
        // Returns this so skin and format calls can be chained.
        return this;
    }

    public Block ApplyBlockFormat(BlockFormat blockFormat)
    {
        transform.localPosition = new Vector3(0, blockFormat.location, 0);
        RotationRatio = blockFormat.rotationRatio;
        transform.localScale = new Vector3(blockFormat.scale, blockFormat.height, blockFormat.scale);
        // Brightness goes through Color, so the top color also cascades down the Child chain.
        Brightness = blockFormat.brightness;
        return this;
    }

    // Size of nuts is depending on parent's size
    public Vector3 GetScaleRelatively(Block block, float height = 1)
    {
        // Divides the block's x scale by the size guide's x scale. A block scale of 0.8 with a
        // guide scale of 0.5 gives 1.6 on x and z.
        float x = block.transform.localScale.x / (SizeGuide.transform.localScale.x);
        // Scale is constant through the Block Chaining
        return new Vector3(x, height, x);
    }

    // Get parents relative offset
    public float GetScaleRelatively(float scale)
    {
        return scale / (SizeGuide.transform.localScale.x);
    }

    public bool CheckFitting(Block insertingBlock, float threshold, float duration = 0)
    {
        return GetDiffer(insertingBlock, duration) < threshold;
    }

    // Determine if it can fit
    public float GetDiffer(Block insertingBlock, float duration)
    {
        // Candidates are multiples of fittingAngle from -3·fittingAngle up to just under 720. Each
        // one is compared with Quaternion.Angle between the two current rotations, and the
        // smallest gap is returned. With fittingAngle 60 and an angle of 70, the nearest candidate
        // is 60, so the result is 10.
        float bestAngle = 999f;
        float prepareAngle = -fittingAngle * 3;
        Quaternion testRot = insertingBlock.transform.rotation;
        testRot.Set(
            insertingBlock.transform.rotation.x,
            insertingBlock.transform.rotation.y + insertingBlock.Rotation * insertingBlock.rotationOdd.ToOdd() * 60 * duration,
            insertingBlock.transform.rotation.z,
            insertingBlock.transform.rotation.w
        );

        Quaternion myRot = transform.rotation;
        myRot.Set(
            transform.rotation.x,
            transform.rotation.y + Rotation * rotationOdd.ToOdd() * 60 * duration,
            transform.rotation.z,
            transform.rotation.w
        );

        int counter = 0;
        while(prepareAngle < 720) {
            float bb = Quaternion.Angle(transform.rotation, insertingBlock.transform.rotation);
            if(Mathf.Abs(prepareAngle - bb) < bestAngle) {
                bestAngle = Mathf.Abs(prepareAngle - bb);
            }
            prepareAngle += fittingAngle;

            // The counter stops the loop after about a hundred steps. At the inspector minimum of
            // 30 degrees the loop needs only 27.
            if(counter++ > 100) {
                Debug.LogError("Infinite loop detected.");
                break;
            }
        }

        return bestAngle;
    }

    public Vector3 GetNearestFittingAngle(Block block)
    {
        // These loops write back into the other block's transform and set its x and z euler angles
        // to 0.
        while(block.transform.localEulerAngles.y > 360) {
            block.transform.localEulerAngles = new Vector3(0, block.transform.localEulerAngles.y - 360, 0);
        }
        while(block.transform.localEulerAngles.y < 0) {
            block.transform.localEulerAngles = new Vector3(0, block.transform.localEulerAngles.y + 360, 0);
        }

        float minimumDiff = 360;
        float bestAngle = 0;
        // Candidates run from -fittingAngle to 360 inclusive when fittingAngle divides 360. With
        // fittingAngle 60 and a yaw of 100, the nearest candidate is 120, a difference of 20, so
        // the method returns (0, 120, 0).
        float prepareAngle = -fittingAngle;
        int counter = 0;
        while(prepareAngle < 360 + fittingAngle) {
            float diff = Mathf.Abs(prepareAngle - block.transform.localEulerAngles.y);
            if(diff < minimumDiff) {
                minimumDiff = diff;
                bestAngle = prepareAngle;
            }
            prepareAngle += fittingAngle;

            if(counter++ > 100) {
                Debug.LogError("Infinite loop detected.");
                break;
            }
        }
        return new Vector3(0, bestAngle, 0);
    }

    public void HideInner()
    {
        // Blocks whose inner and outer objects are the same keep it visible.
        if(InnerBlock != OuterBlock)
            InnerBlock.SetActive(false);
    }

    // It makes parent-child relationship.
    public void AddChild(Block block)
    {
        block.transform.parent = transform;
        Child = block;
    }

    public void YoyoMovement(float movement, float duration, float delay)
    {
        // The sequence loops forever between the current local Y and -movement with a sine ease.
        // It is stored in seq so Deactivate can kill it.
        seq = DOTween.Sequence()
            .SetLoops(-1, LoopType.Yoyo)
            .SetDelay(delay)
            .Append(transform.DOLocalMoveY(-movement, duration).SetEase(Ease.InOutSine));
        seq.Play();
    }

    public Block GetLastBlock()
    {
        // Returns the deepest block along the Child chain.
        if(Child == null)
            return this;

        if(Child.Child == null)
            return Child;

        return Child.GetLastBlock();
    }

    public Block Parent
    {
        get
        {
            if(transform.parent == null)
                return null;
            return transform.parent.GetComponent<Block>();
        }
    }

    public int ChildBlockCount
    {
        get
        {
            if(Child == null)
                return 0;
            // Counts descendants only. A lone block returns 0, and a block with a child and a
            // grandchild returns 2.
            return Child.ChildBlockCount + 1;
        }
    }

    public Vector3 BlockOffset
    {
        get { return InnerBlock.transform.localPosition; }
        set {
            // Inner, outer and child all share the same local offset.
            InnerBlock.transform.localPosition = value;
            OuterBlock.transform.localPosition = value;
            if(Child != null) {
                Child.transform.localPosition = value;
            }
        }
    }

    public float Height
    {
        // Height, TopPosition and BottomPosition come from the outer renderer's world-space
        // bounds.
        get { return outerRenderer.bounds.extents.y * 2; }
    }

    public float TopPosition
    {
        get { return outerRenderer.bounds.center.y + outerRenderer.bounds.extents.y; }
    }

    public float BottomPosition
    {
        get { return outerRenderer.bounds.center.y - outerRenderer.bounds.extents.y; }
    }

    public float Brightness
    {
        // Brightness 1 maps to gray 0.5 on every channel, and the getter doubles the red channel
        // back.
        get { return Color.r * 2; }
        set { Color = new Color(value / 2f, value / 2f, value / 2f, 1); }
    }

    public Color Color
    {
        get { return TopColor; }
        set {
            TopColor = value;
            InnerColor = value;
            OuterColor = value;
        }
    }

    /// <summary>
    /// Only TopColor propagates down the Child chain. OuterColor and InnerColor affect just this
    /// block.
    /// </summary>
    public Color TopColor
    {
        get {
            if(topMaterial != null)
                return topMaterial.color;
            return Color.black;
        }
        set {
            if(topMaterial != null) {
                topMaterial.color = value;
            }
            if(Child != null) {
                Child.TopColor = value;
            }
        }
    }

    public Color OuterColor
    {
        get {
            if(outerMaterial != null)
                return outerMaterial.color;
            return Color.black;
        }
        set {
            if(outerMaterial != null) {
                outerMaterial.color = value;
            }
        }
    }

    public Color InnerColor
    {
        get {
            if(innerMaterial != null)
                return innerMaterial.color;
            return Color.black;
        }
        set {
            if(innerMaterial != null) {
                innerMaterial.color = value;
            }
        }
    }

    public float FitGuideAlpha {
        get {
            if(FitGuide == null)
                return 0;
            return fitGuideMaterial.GetFloat("_Alpha");
        }
        set {
            if(FitGuide == null)
                return;
            fitGuideMaterial.SetFloat("_Alpha", value);
            // The renderer is disabled at exactly zero alpha so an invisible guide isn't drawn.
            fitGuideRenderer.enabled = value != 0;
        }
    }

    public float FitGuideSpeed
    {
        get {
            if(FitGuide == null)
                return 0;
            return fitGuideMaterial.GetFloat("_Speed");
        }
        set {
            if(FitGuide == null)
                return;
            fitGuideMaterial.SetFloat("_Speed", value);
        }
    }

    public float FitGuideHeight
    {
        get {
            if(FitGuide == null)
                return 0;
            return FitGuide.transform.localPosition.y * transform.localScale.y;
        }
        set {
            if(FitGuide == null)
                return;
            // Dividing by the block's y scale keeps the guide's effective height equal to value. A
            // value of 3 on a block scaled 1.5 in y gives a local scale of 2 and a position of 2,
            // and the getter returns 2 × 1.5 = 3.
            FitGuide.transform.localScale = new Vector3(1, value / transform.localScale.y, 1);
            FitGuide.transform.localPosition = new Vector3(0, FitGuide.transform.localScale.y, 0);
        }
    }

    public bool FitGuideSolid
    {
        get { 
            if(FitGuide == null)
                return false;
            return fitGuideMaterial.GetFloat("_Solid").ToBool();
        }
        set { 
            if(FitGuide == null)
                return;
            fitGuideMaterial.SetFloat("_Solid", value.ToFloat());
        }
    }

    public Creature creature
    {
        get {
            return _creature;
        }
        set {
            // A non-null creature is reparented under this block and receives a back-reference.
            // Null just clears the field.
            _creature = value;
            if(_creature != null) {
                _creature.ParentBlock = this;
                _creature.transform.parent = transform;
            }
        }
    }
}
