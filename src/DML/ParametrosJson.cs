/*
 * Parameter identifiers with explicit, contiguous values from 0 to 44, so each member keeps its
 * number if members are reordered or renamed. A default or uninitialized value equals the first
 * member, PRCONSIGAPICABURE.
 */
namespace IXTEREN.Consig.DML
{
    public enum ParametrosJson
    {
        PRCONSIGAPICABURE = 0,
        PRCONSIGSAFEWEB = 1,
        PRCONSIGMITETIA = 2,
        PRCONSIGJ17 = 3,
        PRCONSIGHIVEPLACE = 4,
        PRCONSIGPARAMETROSGERAIS = 5,
        PRCONSIGCODIGOSLIBERACAO = 6,
        PRCONSIGESTEIRA = 7,
        PRCONSIGAPIUNICO = 8,
        PRCONSIGAPIBIGDATA = 9,
        PRCONSIGAPID4SIGN = 10,
        PRCONSIGAPICAIXA = 11,
        PRCONSIGAPIKAPMUG = 12,
        PRCONSIGAPIKARDBANK = 13,
        PRCONSIGAPILECCA = 14,
        PRCONSIGAPIFGTS = 15,
        PRCONSIGAPIBPO = 16,
        PRCONSIGAPIPEAK = 17,
        PRCONSIGAPIPARTNERONE = 18,
        PRCONSIGAPIQISIGN = 19,
        PRCONSIGAPIUY3 = 20,
        PRCONSIGAPIQITECH = 21,
        PRCONSIGAPICELCOIN = 22,
        PRCONSIGAPICREDILINK = 23,
        PRCONSIGAPISAASIAPE = 24,
        PRCONSIGPAINELNAOPERTURBE = 25,
        PRCONSIGWEBSERVICEFUNCAO = 26,
        /// <summary>
        /// Not every member starts with PRCONSIG; this one and PRBACKOFFICEGERAIS use other
        /// prefixes, so a common prefix cannot be assumed.
        /// </summary>
        PRCARTAOAPIRBM = 27,
        PRCONSIGNEUROTECH = 28,
        PRCONSIGAPICONTACORRENTE = 29,
        PRBACKOFFICEGERAIS = 30,
        PRCONSIGAPICAIXA_v1 = 31,
        PRCONSIGAPIHBI = 32,
        PRCONSIGAPIZETRASOFT = 33,
        PRCONSIGAPISERPRO = 34,
        PRCONSIGAPIJ17 = 35,
        PRCONSIGAPIAVBBKS = 36,
        PRCONSIGWSLANLALOR = 37,
        PRCONSIGAPIBRADESCO = 38,
        PRCONSIGAPIASBAN = 39,
        PRCONSIGAPIBMS = 40,
        PRCONSIGAPIGRANDINO = 41,
        PRCONSIGAPIHEADINVEST = 42,
        PRCONSIGAPISOLVERA = 43,
        /// <summary>
        /// This is the highest value, so a new member needs a new number, 45 being the next free
        /// one.
        /// </summary>
        PRCONSIGAPIBANCARIZADOR = 44
    }
}
