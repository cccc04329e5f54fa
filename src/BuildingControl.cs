/**
 * @brief
 * 建筑等级，动画等显示
 */

using UnityEngine;
using DG.Tweening;

/// <summary>
/// Attached to a building object, it owns four pieces of per-building display: a level label, a
/// glow effect on that label, an "upgrading" marker, and a brief gray flash over the building's
/// renderers.
/// </summary>
public class BuildingControl : MonoBehaviour
{
	private string bid;
	private GameObject levelText;
	private GameObject levelEffect;
    private GameObject upgradingObject;
    private Vector3 upgradeOffset;

    private Vector3 levelTextOffset;
    /// <summary>
    /// Stays null unless the array overload of Init is used, and SetLevel picks its placement rule
    /// from whether it is null.
    /// </summary>
    private Vector3[] levelTextOffsetArray = null;

    /// <summary>
    /// Prefabs are loaded from Resources on first use and then reused by later calls on this
    /// instance.
    /// </summary>
    private GameObject _buildingLevelGoRes;
    private GameObject _buildingLevelUpgradeEffectGoRes;

    void Start()
    {

    }

    /// <summary>
    /// Must run before the first SetLevel with a positive level, because the label is positioned
    /// only once, when it is created.
    /// </summary>
    public void Init(string _bid, Vector3 _levelTextOffset, Vector3 _upgradeOffset)
    {
        bid = _bid;
        GameUtils.LimitParticleNum(gameObject);

        levelTextOffset = _levelTextOffset;
        upgradeOffset = _upgradeOffset;
    }

    /// <summary>
    /// Gives one label offset per appearance stage, chosen by level in SetLevel.
    /// </summary>
    public void Init(string _bid, Vector3[] _levelTextOffsetArray, Vector3 _upgradeOffset)
    {
        bid = _bid;
        GameUtils.LimitParticleNum(gameObject);

        levelTextOffsetArray = _levelTextOffsetArray;
        upgradeOffset = _upgradeOffset;
        levelTextOffset = Vector3.zero;
    }

    /// <summary>
    /// Levels of zero or below change nothing. The label is created and placed on the first
    /// positive level only, so later calls just pick a new texture cell and never move it.
    /// </summary>
    public void SetLevel(int level)
    {
        if (level > 0)
        {
            if (levelText == null)
            {
                if (_buildingLevelGoRes == null)
                {
                    _buildingLevelGoRes = Resources.Load<GameObject>("Prefabs/Buildings/jianzhudengji");
                }
                levelText = Instantiate(_buildingLevelGoRes);
                if (levelTextOffsetArray != null)
                {
                    // Stays -1 when the level is below every change level, in which case the
                    // check below falls back to index 0.
                    int levelTextOffsetArrayIndex = -1;
                    if (bid == config.Config.Inst.BuildingIds.CastleId)
                    {
                        // Scans the change levels from the last one back and stops at the first
                        // threshold the level reaches. With thresholds {1, 10, 20} and level 15,
                        // for example, the index is 1.
                        for (int i = BuildingCommon.Inst.castleChangeLevels.Length - 1; i >= 0; --i)
                        {
                            if (level >= BuildingCommon.Inst.castleChangeLevels[i])
                            {
                                levelTextOffsetArrayIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = BuildingCommon.Inst.buildingChangeLevels.Length - 1; i >= 0; --i)
                        {
                            if (level >= BuildingCommon.Inst.buildingChangeLevels[i])
                            {
                                levelTextOffsetArrayIndex = i;
                                break;
                            }
                        }
                    }

                    // An index past the end of the offset array also falls back to the first
                    // entry.
                    if (levelTextOffsetArrayIndex < 0 || levelTextOffsetArray.Length < levelTextOffsetArrayIndex + 1)
                    {
                        levelText.transform.position = transform.position + levelTextOffsetArray[0];
                    }
                    else
                    {
                        levelText.transform.position = transform.position + levelTextOffsetArray[levelTextOffsetArrayIndex];
                    }

                }
                else
                {
                    levelText.transform.position = transform.position + levelTextOffset;
                }
            }
            // Renderer.material gives this label its own material copy, so changing its texture
            // offset leaves other labels unchanged.
            levelText.GetComponent<Renderer>().material.mainTextureOffset = _levelTextOffset(level);
        }
    }

    /// <summary>
    /// Maps a level to a cell of an 8x8 texture atlas, filled row by row. Level 1 gives (0, 0).
    /// Level 10 gives column 9 % 8 = 1 and row 9 / 8 = 1, which is (0.125, -0.125).
    /// </summary>
    private Vector2 _levelTextOffset(int level)
    {
        Vector2 offset = Vector2.zero;
        offset.x = (float)((level - 1) % 8) / 8.0f;
        offset.y = -((level - 1) / 8) / 8.0f;
        return offset;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Does nothing until SetLevel has created the label. The effect is parented to the label, so
    /// hiding is done with SetActive and the object is kept for reuse.
    /// </summary>
    public void Updatable(bool updatable)
    {
        if (levelText != null)
        {
            if (updatable)
            {
                if (levelEffect == null)
                {
                    if (_buildingLevelUpgradeEffectGoRes == null)
                    {
                        _buildingLevelUpgradeEffectGoRes = Resources.Load<GameObject>("Prefabs/leveltext_effect");
                    }
                    levelEffect = Instantiate(_buildingLevelUpgradeEffectGoRes);
                    levelEffect.transform.parent = levelText.transform;
                    levelEffect.transform.localPosition = Vector3.zero;
                }
                levelEffect.SetActive(true);
            }
            else
            {
                if (levelEffect != null)
                {
                    levelEffect.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Each renderer with a _Color property runs its own 0.15 s tween to gray and then back to
    /// white. The setComplete and endComplete flags are shared by every closure, so grayAction and
    /// endAction each run once, on the first tween that reaches that point.
    /// </summary>
    public void SetGray(TweenCallback grayAction, TweenCallback endAction)
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>();

        bool setComplete = false;
        bool endComplete = false;
        bool hasTween = false;

        foreach (var render in renders)
        {
            if (render.material != null && render.material.HasProperty("_Color"))
            {
                bool isEnable = render.enabled;
                // Hidden renderers are shown for the flash. Each one gets its earlier state back
                // when its white tween completes.
                render.enabled = true;
                Sequence s = DOTween.Sequence();

                Tween grayTween = render.material.DOColor(Color.gray, 0.15f).OnComplete(() =>
                {
                    if (grayAction != null && !setComplete)
                    {
                        grayAction();
                        setComplete = true;
                    }
                });

                s.Append(grayTween);

                Tween whiteTween = render.material.DOColor(Color.white, 0.15f).OnComplete(() =>
                {
                    render.enabled = isEnable;
                    if (endAction != null && !endComplete)
                    {
                        endAction();
                        endComplete = true;
                    }
                });

                s.Append(whiteTween);
                hasTween = true;
            }
        }

        // Without a coloured renderer no tween calls back, so both callbacks are invoked right away.
        if (grayAction != null && !setComplete && !hasTween)
        {
            grayAction();
            setComplete = true;
        }


        if (endAction != null && !endComplete && !hasTween)
        {
            endAction();
            endComplete = true;
        }

    }

    /// <summary>
    /// The marker is created on the first visible request and placed from upgradeOffset at that
    /// moment. After that it is only activated or deactivated.
    /// </summary>
    public void UpgradingVisible(bool visible)
    {
        if (visible && upgradingObject == null)
        {
            upgradingObject = Instantiate(Resources.Load<GameObject>("Prefabs/Buildings/upgrading"));
            upgradingObject.transform.position = transform.position + upgradeOffset;
        }

        if (upgradingObject != null)
        {
            upgradingObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Destroying the label also destroys the level effect, because the effect is the label's
    /// child.
    /// </summary>
    public void OnDestroy()
    {
        if (levelText != null)
            Destroy(levelText);
    }
}
