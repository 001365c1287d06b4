// Namespaces that files import but from which nothing is used: they only need to exist.
namespace IXTEREN.Padrao.Dados { }
namespace IXTEREN.Padrao.DAL { }
namespace IXTEREN.Padrao.Globais { }
namespace IXTEREN.Padrao.Parametros { }
namespace IXTEREN.Util.Extensoes { }
namespace IXTEREN.Util.Logger.Types { }
namespace IXTEREN.Modelos.QITech.Response { }
namespace IXTEREN.Modelos.QITech.Api { }
namespace IXTEREN.Modelos.QITech.Outros { }
namespace IXTEREN.Acesso.DAL { }
namespace IXTEREN.Back.DML.Modelos { }
namespace IXTEREN.Integracoes.Models.ApiHeadInvest { }
namespace IXTEREN.AcessoTabelasBD.PersistManager { }
namespace IXTEREN.Consig.DML.Consig { }
namespace IXTEREN.Consig.DTO { }
namespace IXTEREN.Consig.Modelos.QITech { }
