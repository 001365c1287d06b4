-- IXTEREN.Consig.DAL.DispatcherEmpregadorFuncionarios (database bpoconsig): employees loaded from employer files,
-- table EMPREGADOR_FUNCIONARIOS in db/schema.sql.
DELIMITER //

-- IncluirFuncionario: (load time, file id, employer, agency, CPF, enrolment, name, birth date, address, phone, bank,
-- income, available margin).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_INCLUIR(
    IN pDataInclusao DATETIME,
    IN pIDArquivo INT,
    IN pCodigoEmpregador INT,
    IN pCodigoOrgao INT,
    IN pCPF VARCHAR(14),
    IN pMatricula VARCHAR(50),
    IN pNome VARCHAR(200),
    IN pDataNascimento DATE,
    IN pCEP VARCHAR(10),
    IN pLogradouro VARCHAR(200),
    IN pNumero VARCHAR(20),
    IN pComplemento VARCHAR(100),
    IN pBairro VARCHAR(100),
    IN pCidade VARCHAR(100),
    IN pUF CHAR(2),
    IN pDDDCel VARCHAR(3),
    IN pFoneCel VARCHAR(20),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pRenda DECIMAL(15,2),
    IN pMargemDisponivel DECIMAL(15,2))
BEGIN
    INSERT INTO EMPREGADOR_FUNCIONARIOS (EFDTINC, EFIDARQ, EFCODEMPR, EFCODORGAO, EFCPF, EFMATRICULA, EFNOME, EFDTNASC,
                                         EFCEP, EFEND, EFNREND, EFCMPLTO, EFBAIRRO, EFCIDADE, EFUF, EFDDDCEL, EFFONECEL,
                                         EFBANCO, EFAGENCIA, EFCONTA, EFCONTADV, EFRENDA, EFMARGEMDISP)
    VALUES (pDataInclusao, pIDArquivo, pCodigoEmpregador, pCodigoOrgao, pCPF, IFNULL(pMatricula, ''), IFNULL(pNome, ''),
            pDataNascimento, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF, pDDDCel, pFoneCel, pBanco,
            pAgencia, pConta, pContaDV, pRenda, pMargemDisponivel);
END //

-- ExcluirFuncionarios: every employee of the employer.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_EXCLUIR(IN pCodigoEmpregador INT)
BEGIN
    DELETE FROM EMPREGADOR_FUNCIONARIOS
     WHERE EFCODEMPR = pCodigoEmpregador;
END //

-- ConsultarFuncionario: by employer, agency, CPF and enrolment; the latest load first.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_CONSULTAR(
    IN pCodigoEmpregador INT,
    IN pCodigoOrgao INT,
    IN pCPF VARCHAR(14),
    IN pMatricula VARCHAR(50))
BEGIN
    SELECT EFCODEMPR, EFCODORGAO, EFCPF, EFMATRICULA, EFNOME, EFDTNASC, EFCEP, EFEND, EFNREND, EFCMPLTO, EFBAIRRO,
           EFCIDADE, EFUF, EFDDDCEL, EFFONECEL, EFBANCO, EFAGENCIA, EFCONTA, EFCONTADV, EFRENDA, EFMARGEMDISP
      FROM EMPREGADOR_FUNCIONARIOS
     WHERE EFCODEMPR = pCodigoEmpregador
       AND EFCODORGAO = pCodigoOrgao
       AND EFCPF = pCPF
       AND EFMATRICULA = pMatricula
     ORDER BY EFID DESC;
END //

DELIMITER ;
