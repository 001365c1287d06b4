-- IXTEREN.Consig DispatcherMotorCredito (BoMotorCredito); table MOTOR_CREDITO in db/schema.sql.
DELIMITER //

-- ConsultarMotoresCredito (code NULL = every engine) / ConsultarMotorCredito; pApenasAtivos 1 = active engines only.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MOTOR_CREDITO_CONSULTAR_V1(IN pCodigoMotor INT, IN pApenasAtivos INT)
BEGIN
    SELECT MTCODMOTOR, MTNOME, MTATIVO, MTORDEM
      FROM MOTOR_CREDITO
     WHERE (pCodigoMotor IS NULL OR MTCODMOTOR = pCodigoMotor)
       AND (pApenasAtivos = 0 OR MTATIVO = 'S')
     ORDER BY MTORDEM, MTCODMOTOR;
END //

DELIMITER ;
