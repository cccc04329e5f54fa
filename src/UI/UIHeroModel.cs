/*
 * Shows a hero's 3D prefab inside a FairyGUI component and moves it into place for several
 * screens. ConstructFromXML binds the modelHolder and eventHolder children and fills tables of
 * scale, position and rotation for each hero type. InitWithHid then loads and wraps the prefab,
 * and SetCage, AdjustTransformInPrison and AdjustTransformInGuide later override its transform
 * from those tables. Every table is keyed by the prefab type name that PrefabConf gives for the
 * current hid. A missing key either falls back to a fixed value or leaves the transform as it is.
 * The methods that touch the model need InitWithHid to have run first, because they read heroModel
 * and hid.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using config;
using System.Collections.Generic;

namespace UI
{
    public class UIHeroModel : GComponent
    {
        /// <summary>
        /// Holds the id passed to the last InitWithHid call; every table lookup first turns it into
        /// a prefab type name through PrefabConf.
        /// </summary>
        public string hid { get { return _hid; } }
        string _hid;

        /// <summary>
        /// Graph that hosts the GoWrapper around the hero model; eventHolder is a separate child
        /// whose clicks are forwarded to the model's ModelShow.
        /// </summary>
        private GGraph modelHolder;
        private GGraph eventHolder;

        /// <summary>
        /// Current hero instance, replaced on every InitWithHid; wrapper is the GoWrapper built
        /// around it and must re-cache its renderers when child renderers change.
        /// </summary>
        protected GameObject heroModel;
        protected GoWrapper wrapper;
        /// <summary>
        /// These tables map a prefab type name to a scale or a local position; each int scale is
        /// applied to all three axes, so 750 becomes localScale (750, 750, 750).
        /// </summary>
        private Dictionary<string, int> scaleDict;
        private Dictionary<string, int> scaleWithCageDict;
        private Dictionary<string, Vector3> cagePosDict;
        private Dictionary<string, int> scaleInPrisonDict;
        private Dictionary<string, Vector3> posInPrisonDict;
        private Dictionary<string, int> scaleInGuideDict;
        private Dictionary<string, int> rotateYInGuideDict;
        private Dictionary<string, int> posXInGuideDict;

        public UIHeroModel()
            : base()
        {
        }

        /// <summary>
        /// FairyGUI calls this when it builds the component from its package XML, so the children
        /// and all lookup tables exist before any Init or Adjust method runs.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            modelHolder = GetChild("modelHolder").asGraph;
            eventHolder = GetChild("eventHolder").asGraph;

            // Normal display scale, read by InitWithHid and when the cage is removed; types absent
            // here, such as Healer, use 800.
            scaleDict = new Dictionary<string, int>
        {
            {"Agronomist", 750},
            {"SealMan", 600},
            {"KingArthur", 750},
            {"Pharmacist", 750},
            {"Bomberman", 700},
            {"Shaman", 750},
            {"Druid", 650},
            {"LichKing", 700},
            {"Berserker", 750},
            {"PrairieKnight", 750},
            {"MiningExpert", 700},
            {"AmberMage", 700},
            {"FirefoxWarrior",750}
        };

            // Scale used while caged, which differs from the normal one per type (KingArthur is
            // 750 normally and 680 in the cage); missing types use 800.
            scaleWithCageDict = new Dictionary<string, int>
        {
            {"Agronomist", 730},
            {"AmberMage", 660},
            {"Architect", 740},
            {"Archmage", 730},
            {"Berserker", 750},
            {"Bomberman", 610},
            {"Druid", 620},
            {"Engineer", 730},
            {"ElfInstructor", 740},
            {"ElfProfessor", 700},
            {"FirefoxWarrior",710},
            {"Healer", 740},
            {"KingArthur", 680},
            {"MiningExpert", 660},
            {"Nobleman", 760},
            {"LichKing", 550},
            {"Pharmacist", 730},
            {"PrairieKnight", 690},
            {"Ranger", 785},
            {"Rifleman", 700},
            {"Scholar", 780},
            {"SealMan", 540},
            {"Shaman", 650},
            {"ShrewdButler", 760},
            {"TreasureHunter", 750}
        };

            // Local offset of the cage inside the hero model, in the model's own units, so these
            // small values are multiplied by the model scale; missing types use (0, -0.03, 0).
            cagePosDict = new Dictionary<string, Vector3>{
            {"AmberMage", new Vector3(0f,-0.088f,0f)},           
            {"Architect", new Vector3(0f,-0.08f,0f)},
            {"Archmage", new Vector3(0f,-0.09f,0f)},
            {"Berserker", new Vector3(0f,-0.066f,0f)},
            {"Bomberman", new Vector3(0f,-0.075f,0f)},
            {"Druid", new Vector3(0f,-0.09f,0f)},
            {"Engineer", new Vector3(0f,-0.08f,0f)},
            {"ElfInstructor", new Vector3(0f,-0.078f,0f)},
            {"ElfProfessor", new Vector3(0f,-0.09f,0f)},
            {"FirefoxWarrior", new Vector3(0f,-0.074f,0f)},
            {"Healer", new Vector3(0f,-0.082f,0f)},
            {"KingArthur", new Vector3(0f,-0.065f,0f)},
            {"MiningExpert", new Vector3(0f,-0.086f,0f)},
            {"Nobleman", new Vector3(0f,-0.066f,0f)},
            {"LichKing", new Vector3(0f,-0.09f,0f)},
            {"Pharmacist", new Vector3(0f,-0.054f,0f)},
            {"PrairieKnight", new Vector3(0f,-0.07f,0f)},
            {"Ranger", new Vector3(0f,-0.035f,0f)},
            {"Rifleman", new Vector3(0f,-0.098f,0f)},
            {"Scholar", new Vector3(0f,-0.055f,0f)},
            {"SealMan", new Vector3(0f,-0.120f,0f)},
            {"Shaman", new Vector3(0f,-0.060f,0f)},
            {"ShrewdButler", new Vector3(0f,-0.080f,0f)},
            {"TreasureHunter", new Vector3(0f,-0.075f,0f)},
            };

            // Prison scale and the prison position table below are read only by
            // AdjustTransformInPrison; missing types use 500 and (280, -440, 1000).
            scaleInPrisonDict = new Dictionary<string, int>
        {
            {"Architect", 600},
            {"Archmage", 580},
            {"Berserker", 620},
            {"Druid", 520},
            {"Engineer", 600},
            {"ElfInstructor", 630},
            {"ElfProfessor", 600},
            {"Healer", 640},
            {"KingArthur", 560},
            {"MiningExpert", 550},
            {"Nobleman", 640},
            {"Pharmacist", 550},
            {"Ranger", 600},
            {"Rifleman", 600},
            {"Scholar", 640},
            {"SealMan", 400},
            {"Shaman", 540},
            {"ShrewdButler", 640},
            {"TreasureHunter", 620}
        };

            posInPrisonDict = new Dictionary<string, Vector3>{
            {"Architect", new Vector3(246,-440,1000)},
            {"Archmage", new Vector3(290,-440,1000)},
            {"Bomberman", new Vector3(240,-440,1000)},
            {"Engineer", new Vector3(246,-440,1000)},
            {"ElfInstructor", new Vector3(266,-440,1000)},
            {"ElfProfessor", new Vector3(240,-440,1000)},
            {"Healer", new Vector3(246,-440,1000)},
            {"KingArthur", new Vector3(246,-440,1000)},
            {"Nobleman", new Vector3(256,-440,1000)},
            {"LichKing", new Vector3(246,-440,1000)},
            {"Pharmacist", new Vector3(290,-440,1000)},
            {"Ranger", new Vector3(266,-440,1000)},
            {"Rifleman", new Vector3(290,-440,1000)},
            {"Scholar", new Vector3(256,-440,1000)},
            {"SealMan", new Vector3(266,-440,1000)},
            {"Shaman", new Vector3(246,-440,1000)},
            {"ShrewdButler", new Vector3(256,-440,1000)},
            {"TreasureHunter", new Vector3(256,-440,1000)}
            };

            // Guide-screen Y rotation, replacing the 180 set in InitWithHid; types not listed turn
            // to 135.
            rotateYInGuideDict = new Dictionary<string, int>
        {
            {"Agronomist", 150},
            {"AmberMage", 160},
            {"Architect", 165},
            {"Archmage", 145},
            {"Bomberman", 160},
            {"Druid", 160},
            {"Engineer", 160},
            {"Healer", 145},
            {"KingArthur", 165},
            {"Nobleman", 145},
            {"LichKing", 160},
            {"Pharmacist", 150},
            {"PrairieKnight", 145},
            {"Scholar", 155},
            {"SealMan", 145},
            {"Shaman", 145},
            {"ShrewdButler", 155},
            {"TreasureHunter", 165}
        };

            // Unlike the rotation table, the guide scale and X position tables have no fallback,
            // so types not listed keep their current scale or X.
            scaleInGuideDict = new Dictionary<string, int>
        {
            {"Agronomist", 680},
            {"Pharmacist", 700}
        };

            posXInGuideDict = new Dictionary<string, int>
        {
            {"Agronomist", 206},
            {"Pharmacist", 206},
            {"Scholar", 206}
        };
        }

		/// <summary>
		/// Adds or removes the cage child and switches the hero between its normal and caged scale.
		/// Adding is skipped when a child named cage already exists, so a second call with true
		/// neither duplicates the cage nor rescales the model.
		/// </summary>
		public void SetCage(bool isSet)
		{
			var script = heroModel.GetComponent<ModelShow>();
			if (script != null)
			{
				// The flag follows isSet on every call, even when the cage is already present or
				// already gone.
				script.onlyIdle = isSet;
			}
            string heroType = PrefabConf.Inst[hid];
			if (isSet)
			{
				// The cage is found by the name assigned when it is instantiated, which is what
				// lets both this check and the removal branch find it.
				Transform cage = heroModel.transform.Find("cage"); 
				if (cage == null) {
					GameObject model = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Heros/laolong_jiemian"));
					if(model != null && heroModel != null) {

                        int scale;
                        if (!scaleWithCageDict.TryGetValue(heroType, out scale))
                        {
                            scale = 800;
                        }
                        heroModel.transform.localScale = new Vector3(scale, scale, scale);

						GameObject cageObj = GameObject.Instantiate(model);
						cageObj.name = "cage";
						// Setting parent this way keeps the world position, so the local position,
						// rotation and scale are assigned afterwards to place the cage relative to
						// the model.
						cageObj.transform.parent = heroModel.transform;

                        Vector3 offset;
                        if (!cagePosDict.TryGetValue(heroType, out offset))
                        {
                            offset = new Vector3(0, -0.03f, 0);
                        }

                        cageObj.transform.localPosition = offset;
						cageObj.transform.localEulerAngles = Vector3.zero;
						// Only the cage root gets the model's layer, so it renders with the hero.
						cageObj.layer = heroModel.layer;
						// The cage is a child of the scaled model, so dividing by the model scale
						// keeps its effective scale at 57.776 for every hero: Druid uses 620,
						// giving 57.776 / 620 ≈ 0.0932, and 0.0932 × 620 ≈ 57.776.
						float cageScale = 57.776f / scale;
						cageObj.transform.localScale = new Vector3(cageScale,cageScale,cageScale);
						// GoWrapper keeps a cached renderer list, so it is refreshed here to
						// include the cage's renderers.
						wrapper.CacheRenderers();
					}
				}
                // The shadow is hidden whenever isSet is true, even if the cage prefab failed to
                // load or was already there.
                GetChild("shadow").visible = false;
			}
			else
			{
				if(heroModel != null) {
                    int scale;
                    // Uncaging reads scaleDict, the same table InitWithHid uses, so the hero
                    // returns to its initial scale.
                    if (!scaleDict.TryGetValue(heroType, out scale))
                    {
                        scale = 800;
                    }
					heroModel.transform.localScale = new Vector3(scale, scale, scale);
					Transform cage = heroModel.transform.Find("cage"); 
					if(cage != null) {
						// The renderer cache is refreshed only when a cage was actually removed.
						GameObject.Destroy(cage.gameObject);
						wrapper.CacheRenderers();
					}
				}
                GetChild("shadow").visible = true;
			}
		}

        /// <summary>
        /// Moves and rescales the model from the prison tables, replacing the whole position
        /// (Archmage goes to (290, -440, 1000) at scale 580, an unlisted type to (280, -440, 1000)
        /// at 500). The shadow is hidden before the null check, so it is hidden even with no model
        /// loaded.
        /// </summary>
        public void AdjustTransformInPrison()
        {
            GetChild("shadow").visible = false;
            if (heroModel != null)
            {
                string heroType = PrefabConf.Inst[hid];
                Vector3 heroPos;
                if (!posInPrisonDict.TryGetValue(heroType, out heroPos))
                {
                    heroPos = new Vector3(280, -440, 1000);
                }

                heroModel.transform.localPosition = heroPos;

                int scale;
                if (!scaleInPrisonDict.TryGetValue(heroType, out scale))
                {
                    scale = 500;
                }
                heroModel.transform.localScale = new Vector3(scale, scale, scale);
            }
        }

        /// <summary>
        /// Replaces any current model with the prefab at Prefabs/Heros/{type}/{type}. The old model
        /// is destroyed and hid updated before the load. If the prefab is missing, nothing is
        /// shown, and the null-guarded methods do nothing because of Unity's overloaded null
        /// comparison, while hid already names the new hero.
        /// </summary>
        public virtual void InitWithHid(string hid, bool isPlay = false, bool isStencil = false)
        {
            if (heroModel != null)
            {
                // DestroyImmediate removes the old model at once instead of at frame end, so it
                // never coexists with the new instance.
                GameObject.DestroyImmediate(heroModel);
            }
            _hid = hid;
            string heroType = PrefabConf.Inst[hid];
            var model = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Heros/{0}/{0}",heroType));
            if (model != null)
            {
                heroModel = GameObject.Instantiate(model);
                GameUtils.ChangeShader(heroModel, isStencil);
                // The model is turned 180 degrees about Y; AdjustTransformInGuide later overwrites
                // only this Y angle.
                heroModel.transform.localEulerAngles = new Vector3(0, 180, 0);
                wrapper = new GoWrapper(heroModel);
                modelHolder.SetNativeObject(wrapper);
                // Base position; AdjustTransformInPrison replaces all of it, while
                // AdjustTransformInGuide changes only X.
                heroModel.transform.localPosition = new Vector3(246, -440, 1000);

                int scale;
                if (!scaleDict.TryGetValue(heroType, out scale))
                {
                    scale = 800;
                }
                heroModel.transform.localScale = new Vector3(scale, scale, scale);

                wrapper.supportStencil = isStencil;
                var ms = heroModel.AddComponent<ModelShow>();
                // Set replaces any earlier handler, so after re-initialisation a click reaches
                // only the new model's ModelShow.
                eventHolder.onClick.Set(() =>
                {
                    ms.Show();
                });

                // isPlay defaults to false, so a freshly loaded model is frozen, with particle
                // emission off, until PlayModelAnimation(true) is called.
                PlayModelAnimation(isPlay);
            }
        }

        /// <summary>
        /// Tints every renderer under the model gray or white. Reading Renderer.material gives each
        /// renderer its own material instance, so the shared material is not tinted. Passing false
        /// sets white rather than restoring any earlier colour.
        /// </summary>
        public void GrayScale(bool isGray)
        {
            if (heroModel != null)
            {
                Renderer[] renders = heroModel.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renders.Length; i++)
                {
                    if (isGray)
                    {
                        renders[i].material.color = Color.gray;
                    }
                    else
                    {
                        renders[i].material.color = Color.white;
                    }
                }
            }
        }

        /// <summary>
        /// Starts or freezes the model: the animator speed becomes 1 or 0, and emission is toggled
        /// on every child particle system. Turning emission off stops only new particles, so
        /// particles already alive finish their lifetime.
        /// </summary>
        public void PlayModelAnimation(bool isPlay)
        {
            if (heroModel != null)
            {
                var animator = heroModel.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.speed = isPlay ? 1 : 0;
                }
                var particles = heroModel.transform.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; i++)
                {
                    var particle = particles[i];
                    if (isPlay)
                    {
						// The emission module is a struct, but setting enabled on this local copy
						// still writes through to the particle system.
						var emission = particle.emission;
						emission.enabled = true;
                    }
                    else
                    {
						var emission = particle.emission;
						emission.enabled = false;
                    }
                }
            }
        }

        public void SetModelActive(bool active)
        {
            if (heroModel != null)
            {
                heroModel.SetActive(active);
            }
        }

        /// <summary>
        /// With unscaled time the animator keeps playing when Time.timeScale is 0 or slowed.
        /// </summary>
        public void ChangeUpdateMode2UnScaleTime()
        {
            if (heroModel != null)
            {
                var animator = heroModel.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                }
            }
        }

        /// <summary>
        /// Applies the guide-screen adjustments: X position and scale change only for listed types,
        /// the Y rotation always changes (defaulting to 135), and the X and Z angles are kept.
        /// Agronomist ends at x 206, scale 680 and Y 150; Scholar gets x 206 and Y 155 but keeps
        /// its scale.
        /// </summary>
        public void AdjustTransformInGuide()
        {
            if (heroModel != null)
            {
                string heroType = PrefabConf.Inst[hid];

                Vector3 pos = heroModel.transform.localPosition;
                int posX;
                if (posXInGuideDict.TryGetValue(heroType, out posX))
                {
                    heroModel.transform.localPosition = new Vector3(posX, pos.y, pos.z);
                }

                int scale;
                if (scaleInGuideDict.TryGetValue(heroType, out scale))
                {
                    heroModel.transform.localScale = new Vector3(scale, scale, scale);
                }

                Vector3 rot = heroModel.transform.localEulerAngles;
                int rotateY;
                if (!rotateYInGuideDict.TryGetValue(heroType, out rotateY))
                {
                    rotateY = 135;
                }
                heroModel.transform.localEulerAngles = new Vector3(rot.x, rotateY, rot.z);
            }

        }

        public void HideShadow()
        {
            GetChild("shadow").visible = false;
        }
    }
}
