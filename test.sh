#!/usr/bin/env bash
# Builds, prepares MariaDB (database and user dnn, the module's schema) and runs the tests.
set -e
cd "$(dirname "$0")"
dotnet build GalroVo.sln
service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS dnn; CREATE USER IF NOT EXISTS 'dnn'@'localhost' IDENTIFIED BY 'dnn'; GRANT ALL ON dnn.* TO 'dnn'@'localhost';"
sed -e 's/{databaseOwner}/dnn./g' -e 's/{objectQualifier}/dnn_/g' 001_GalroVoSlideoutModule/src/01.00.00.SqlDataProvider | mariadb dnn
set +e
MONO_IOMAP=all dotnet test GalroVo.sln --no-build
status=$?
exit $status
