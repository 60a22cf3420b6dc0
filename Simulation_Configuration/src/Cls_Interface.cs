/*
 * Factory whose Create returns a new, fully built configuration panel on every call.
 */
namespace Simulation_Configuration
{
    class Cls_Interface
    {
        public static Simulation_Configuration Create()
        {
            Simulation_Configuration simulationConfiguration = new Simulation_Configuration();
            return simulationConfiguration;
        }
    }
}
