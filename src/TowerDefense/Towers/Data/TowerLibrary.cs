/*
 * Lists the towers a level offers, each paired with an available flag; LevelManager holds one as
 * towerLibrary.
 */
using System.Collections.Generic;

namespace TowerDefense.Towers.Data
{
    /// <summary>
    /// The towers a level offers
    /// </summary>
    public class TowerLibrary
    {
        public List<TowerSpawnInstruction> configurations = new List<TowerSpawnInstruction>();
    }

    public class TowerSpawnInstruction
    {
        public Tower tower;
        public bool available;
    }
}
