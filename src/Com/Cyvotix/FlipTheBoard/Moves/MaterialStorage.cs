/*
 * Holds the shader, textures, materials and tint colours set on the component's public fields and
 * serves them by bubble colour and by level-pack name. Init fills four lookup tables from those
 * fields, and the getters only read them, so Init must run before any getter or the tables are
 * still null. Element materials are returned as the shared assets. Tile materials are built fresh
 * on each call by pairing the current pack's texture, chosen through UIManager's
 * CurrentLevelPackName, with the tint for the requested colour.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using Com.Cyvotix.Framework.Helpers;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public class MaterialStorage : MonoSingleton<MaterialStorage>
    {
        #region Tile Textures

        /// <summary>
        /// Both tile getters create their materials from this shader, so it needs the properties
        /// that Material.mainTexture and Material.color set.
        /// </summary>
        public Shader tileShader;
        public Texture cityTileTexture;
        public Texture cityHoleTexture;
        public Texture factoryTileTexture;
        public Texture factoryHoleTexture;
        public Texture labTileTexture;
        public Texture labHoleTexture;

        #endregion

        #region Element Materials

        public Material defaultMaterial;
        public Material obstacleMaterial;
        public Material redMaterial;
        public Material greenMaterial;
        public Material blueMaterial;
        public Material brownMaterial;
        public Material magentaMaterial;
        public Material yellowMaterial;

        #endregion
        
        public Color defaultTintColor;
        public Color redTintColor;
        public Color greenTintColor;
        public Color blueTintColor;
        public Color brownTintColor;
        public Color magentaTintColor;
        public Color yellowTintColor;

        /// <summary>
        /// A colour with no entry here makes the indexer in GetElementMaterial throw
        /// KeyNotFoundException.
        /// </summary>
        private IDictionary<BubbleColors, Material> _elementMaterials;
        private IDictionary<BubbleColors, Color> _tileColors;
        /// <summary>
        /// Keyed by level-pack name; CurrentLevelPackName must be City, Factory or Laboratory, or
        /// the tile getters throw on lookup.
        /// </summary>
        private IDictionary<string, Texture> _tileTexturesSolid;
        private IDictionary<string, Texture> _tileTexturesHole;

        /// <summary>
        /// Each table is replaced by a new dictionary, so calling Init again rebuilds the tables
        /// instead of failing on duplicate Add keys.
        /// </summary>
        public override void Init()
        {
            InitElementMaterials();
            InitTileColors();
            InitTileTextures();
            Debug.Log("MaterialStorage inited");
        }

        private void InitTileColors()
        {
            _tileColors = new Dictionary<BubbleColors, Color>();
            _tileColors.Add(BubbleColors.NoColor, defaultTintColor);
            _tileColors.Add(BubbleColors.Red, redTintColor);
            _tileColors.Add(BubbleColors.Green, greenTintColor);
            _tileColors.Add(BubbleColors.Blue, blueTintColor);
            _tileColors.Add(BubbleColors.Cyan, brownTintColor);
            _tileColors.Add(BubbleColors.Magenta, magentaTintColor);
            _tileColors.Add(BubbleColors.Yellow, yellowTintColor);
        }

        private void InitTileTextures()
        {
            _tileTexturesSolid = new Dictionary<string, Texture>();
            _tileTexturesSolid.Add("City", cityTileTexture);
            _tileTexturesSolid.Add("Factory", factoryTileTexture);
            _tileTexturesSolid.Add("Laboratory", labTileTexture);

            _tileTexturesHole = new Dictionary<string, Texture>();
            _tileTexturesHole.Add("City", cityHoleTexture);
            _tileTexturesHole.Add("Factory", factoryHoleTexture);
            _tileTexturesHole.Add("Laboratory", labHoleTexture);
        }

        private void InitElementMaterials()
        {
            _elementMaterials = new Dictionary<BubbleColors, Material>();
            _elementMaterials.Add(BubbleColors.NoColor, defaultMaterial);
            _elementMaterials.Add(BubbleColors.Red, redMaterial);
            _elementMaterials.Add(BubbleColors.Green, greenMaterial);
            _elementMaterials.Add(BubbleColors.Blue, blueMaterial);
            _elementMaterials.Add(BubbleColors.Cyan, brownMaterial);
            _elementMaterials.Add(BubbleColors.Magenta, magentaMaterial);
            _elementMaterials.Add(BubbleColors.Yellow, yellowMaterial);
        }

        public Material GetElementMaterial(BubbleColors color)
        {
            return _elementMaterials[color];
        }

        /// <summary>
        /// Returns a new Material on each call, so tinting one tile leaves every other tile
        /// unchanged, and the texture follows whichever pack is current at call time; for example,
        /// with pack Factory and BubbleColors.Red the result uses factoryTileTexture tinted by
        /// redTintColor.
        /// </summary>
        public Material GetSolidTileMaterial(BubbleColors color)
        {
            return new Material(tileShader)
            {
                mainTexture = _tileTexturesSolid[UIManager.Instance.CurrentLevelPackName],
                color = _tileColors[color]
            };
        }

        /// <summary>
        /// Works like GetSolidTileMaterial but reads the hole table, for example labHoleTexture
        /// when the current pack is Laboratory.
        /// </summary>
        public Material GetHoleTileMaterial(BubbleColors color)
        {
            return new Material(tileShader)
            {
                mainTexture = _tileTexturesHole[UIManager.Instance.CurrentLevelPackName],
                color = _tileColors[color]
            };
        }
    }
}
